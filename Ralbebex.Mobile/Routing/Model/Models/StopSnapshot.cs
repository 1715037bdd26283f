/*
 * Lightweight view of a stop for list display, holding identity, address, sequence and status
 * along with display strings and an image. CompareTo orders snapshots by StopId, falling back to
 * StopKey, and ToString builds a readable label.
 */
using System;
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.Routing.Model.Enums;
using Xamarin.Forms;
using Ralbebex.Mobile.Routing.Model.Interfaces;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class StopSnapshot : PropertyChangedBase, IComparable, IStopInfo
    {
        public StopSnapshotState SnapState { get; set; }
        public string StopName { get; set; }
        public bool IsDepot { get; set; }
        public StopTypes StopType { get; set; }
        public string StopKey { get; set; }
        public string StopId { get; set; }
        public string Address { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string PCode { get; set; }
        public string State { get; set; }
        public int Sequence { get; set; }
        public int OldSequence { get; set; }
        public bool InProgress { get; set; }
        public bool HasFinalStatus { get; set; }
        public RoutingStatus Status { get; set; }

        /// <summary>
        /// Delegates to the IsBreak extension on StopTypes.
        /// </summary>
        public bool IsBreak => StopType.IsBreak();
        public bool IsStartOrFinalDepot => StopType == StopTypes.STARTDEPOT || StopType == StopTypes.FINALDEPOT;
        public ImageSource StopSnapStateImage { get; set; }
        public string StopSnapSequence { get; set; }
        public string UpdatedStopStatusImage { get; set; }
        public string CustomerNameText { get; set; }
        public string CustomerAddressStreetText { get; set; }
        public string CustomerAddressCityText { get; set; }

        public int CompareTo(object obj)
        {
            var s = obj as StopSnapshot;
            if (s != null)
            {
                // StopKey is compared only when both StopIds are null or empty. If just one is
                // empty, the StopId comparison puts the empty one first. string.Compare here is
                // culture-sensitive.
                return string.IsNullOrEmpty(StopId) && string.IsNullOrEmpty(s.StopId) ? 
                    string.Compare(StopKey, s.StopKey) : 
                    string.Compare(StopId, s.StopId);
            }
            // Null or any other type ends up here, because the as cast yields null.
            throw new ArgumentException("not supported StopSnapshot");
        }
        public override string ToString()
        {
            // For example, StopId "12" and StopName "Main" give "Stop id:12 Stop name:Main", while
            // a name alone gives " Stop name:Main" with a leading space.
            string ret = string.Empty;
            if (!String.IsNullOrEmpty(StopId))
                ret += "Stop id:" + StopId;
            if (!String.IsNullOrEmpty(StopName))
                ret += " Stop name:" + StopName;
            if (ret == string.Empty)
                ret = "No Name stop";
            return ret;
        }
    }
}
