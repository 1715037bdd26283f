using GARVEVEX.Foundation.Core.Enums;

namespace GARVEVEX.Foundation.Core.Utils
{
    /// <summary>
    /// Distances between meters and the given units; Undefined counts as meters.
    /// </summary>
    public static class DistanceConverter
    {
        public static double FromMeters(double meters, DistanceUnits units)
        {
            return meters / MetersPer(units);
        }

        public static double ToMeters(double distance, DistanceUnits units)
        {
            return distance * MetersPer(units);
        }

        private static double MetersPer(DistanceUnits units)
        {
            switch (units)
            {
                case DistanceUnits.Feet:
                    return 0.3048;
                case DistanceUnits.Miles:
                    return 1609.344;
                case DistanceUnits.Kilometers:
                    return 1000;
                default:
                    return 1;
            }
        }
    }
}
