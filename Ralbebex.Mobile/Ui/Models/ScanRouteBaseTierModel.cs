using System;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.UiControls.Enums;

namespace Ralbebex.Mobile.Ui.Models
{
    /// <summary>
    /// Base for scanned route entries: they show a key, have a status and sort by route sequence.
    /// </summary>
    public abstract class ScanRouteBaseTierModel : SwipeTierModelBase
    {
        /// <summary>
        /// Swipe Cell type for scanned route entries.
        /// </summary>
        public override SwipeListCellLayoutType CellLayoutType => SwipeListCellLayoutType.COMMON;

        /// <summary>
        /// Get the CheckBox image for Stop Unchecked status
        /// </summary>
        public override string UncheckedImageName => "Pickup.png";

        /// <summary>
        /// Get the CheckBox image for Stop checked status
        /// </summary>
        public override string CheckedImageName => "Delivery_checked.png";

        /// <summary>
        /// Get Main Text: the Key.
        /// </summary>
        public override string MainText => Key;

        /// <summary>
        /// Get the Job's route sequence ID for sorting purposes
        /// </summary>
        public abstract string Key { get; }

        /// <summary>
        /// Secondary information text
        /// </summary>
        public override string InfoText2 { get; set; }

        /// <summary>
        /// Get the Job sequence in route per DAO
        /// </summary>
        public abstract int Sequence { get; }

        /// <summary>
        /// Text version of Status
        /// </summary>
        public override string StatusText
        {
            get { return Localization.GetEnumString(Status); }
        }

        /// <summary>
        /// Compares by Sequence number.
        /// </summary>
        /// <param name="obj">other Job to compare.</param>
        /// <returns></returns>
        public override int CompareTo(object obj)
        {
            // Only ScanRouteJobTierModel is matched, so comparing against another subclass of this
            // base, or against null, returns -1.
            ScanRouteJobTierModel other = obj as ScanRouteJobTierModel;
            if (other != null)
            {
                // The order comes from the numeric Sequence, not from Key, so keys such as "10"
                // and "9" still sort by route position.
                return this.Sequence.CompareTo(other.Sequence);
            }
            else
            {
                // A non-matching object always sorts after this one. The comparison is not
                // symmetric when both sides are non-job entries.
                return -1;
            }
        }
    }
}
