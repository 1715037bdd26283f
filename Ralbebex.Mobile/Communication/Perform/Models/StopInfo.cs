/*
 * A SQLite table row keyed by the string StopId, so no two rows can share an id.
 */
using SQLite;

namespace Ralbebex.Mobile.Communication.Perform.Models
{
    public class StopInfo
    {
        [PrimaryKey]
        public string StopId { get; set; }
        public int ArriveTimeReasonId { get; set; }
        public string ArriveTimeReasonNote { get; set; }
        public int ServiceLuid { get; set; }
    }
}
