/*
 * Event data for a received review lifecycle: the reviewable record plus an enum error code and
 * its description.
 */
using System;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Models;

namespace Ralbebex.Mobile.Dvir.Events
{
    public class ReviewLifeCycleRecievedArgs : EventArgs
    {
        public ReviewableRecord ReviewInspectionRecord { get; set; }

        public ModelEnums.AssetErrorCode AssetErrorCode { get; set; }
        public String AssetErrorDescription { get; set; }
    }
}
