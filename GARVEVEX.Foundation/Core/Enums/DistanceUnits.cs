namespace GARVEVEX.Foundation.Core.Enums
{
    /// <summary>
    /// The upper-case and singular names are the same units under the names some callers use.
    /// </summary>
    public enum DistanceUnits
    {
        Undefined,
        Feet,
        Miles,
        Meters,
        Kilometers,
        MILES = Miles,
        Meter = Meters,
        Kilometer = Kilometers
    }
}
