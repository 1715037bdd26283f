/*
 * Converts between degrees and integers scaled by one million: 45.123456 degrees becomes 45123456,
 * and 45123456 converts back to 45.123456.
 */
namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    public static class MapCoord
    {
        private static readonly decimal UNITS_PER_DEG = 1000000.0M;

        public static decimal ToDegrees(int coord)
        {
            return (decimal)coord / UNITS_PER_DEG;
        }

        public static int To2020Units(decimal degrees)
        {
            // The cast truncates toward zero, so any digits past the sixth decimal place are
            // dropped.
            return (int)(degrees * UNITS_PER_DEG);
        }
        
        public static int To2020Units(this double degrees)
        {
            return (int)(degrees * (double)UNITS_PER_DEG);
        }
    }
}
