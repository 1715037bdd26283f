/*
 * Holds an original stop ID paired with an integer local ID.
 */
namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    public class ExtStopInfo
    {
        public string OrigStopId { get; set; }
        public int ExtStopLuid { get; set; }

    }
}
