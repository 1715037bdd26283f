/*
 * Event data for a received last inspection record. The asset error code is held as a string
 * rather than the enum that the other event args here use.
 */
using System;
using Ralbebex.Mobile.Dvir.Messages;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Models;

namespace Ralbebex.Mobile.Dvir.Events
{
    public class LastInspectionFormRecievedArgs : EventArgs
    {
        public LastInspectionRecord InspectionRecord { get; set; }

        public string AssetErrorCode { get; set; }
        public String AssetErrorDescription { get; set; }
    }
}
