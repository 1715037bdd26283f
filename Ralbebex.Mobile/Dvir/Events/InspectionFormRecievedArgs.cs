/*
 * Event data for a received inspection form: the asset's identity, the form itself, and an asset
 * error code with its description.
 */
using System;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Models;

namespace Ralbebex.Mobile.Dvir.Events
{
    public class InspectionFormRecievedArgs : EventArgs
    {
        /// <summary>
        /// The setter is internal, so only code in this assembly can assign Command.
        /// </summary>
        public Object Command { get; internal set; }
        public String AssetId { get; set; }
        public String AssetKey { get; set; }

        public InspectionForm InspectionForm { get; set; }

        public ModelEnums.AssetErrorCode AssetErrorCode { get; set; }
        public String AssetErrorDescription { get; set; }
    }
}
