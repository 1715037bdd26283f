/*
 * Orders priority from High (0) to Low (4); a smaller number goes with a higher-priority name.
 */
namespace Ralbebex.Mobile.Core.Models
{
    public enum ImageServerPriority
    {
        High = 0,
        MediumHigh = 1,
        Medium = 2,
        MediumLow = 3,
        Low = 4
    }
}
