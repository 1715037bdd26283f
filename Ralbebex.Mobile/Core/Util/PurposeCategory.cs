/*
 * String ids of purpose categories, compared against ids held in synced purpose data.
 */
namespace Ralbebex.Mobile.Core.Util
{
    public class PurposeCategory
    {
        public const string DeliverId = "1";
        public const string PickupId = "2";
        public const string OtherId = "3";
        public const string EmptyJobId = "9999";
    }
}
