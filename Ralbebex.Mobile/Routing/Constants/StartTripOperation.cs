/*
 * String codes "0" to "2" that choose how a trip start treats the start depot.
 */
namespace Ralbebex.Mobile.Routing.Constants
{
    public class StartTripOperation
    {
        public const string StartTripOnly = "0";
        public const string EnrouteStartDepo = "1";
        public const string ArriveStartDepo = "2";
    }
}
