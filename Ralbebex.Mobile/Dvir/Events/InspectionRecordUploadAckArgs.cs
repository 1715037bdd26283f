/*
 * Event data for an upload acknowledgement, holding the list of per-record responses as they were
 * received.
 */
using System;
using System.Collections.Generic;
using Ralbebex.Mobile.Dvir.Messages;

namespace Ralbebex.Mobile.Dvir.Events
{
    public class InspectionRecordUploadAckArgs : EventArgs
    {
        public List<InspectionRecordReponse> InspectionRecord { get; set; }
    }
}
