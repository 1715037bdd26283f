/*
 * A SQLite table row with an integer primary key and plain columns. It has no XML mapping
 * attributes.
 */
using SQLite;

namespace Ralbebex.Mobile.Communication.Perform.Models
{
    public class RouteInfo
    {
        [PrimaryKey]
        public int RouteInfoId { get; set; }
        public int NumTimesResequenced { get; set; }
        public string PalletListStr { get; set; }
        public int ActualSeq { get; set; }
        public int SchedEntryNum { get; set; }
        public string ExtStopInfo { get; set; }

    }
}
