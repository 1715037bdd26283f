/*
 * Event data for scan-route job replies. It holds per-id scan results keyed by string, each with a
 * status flag and a description, plus the vehicle id, the wireless response code and a flag
 * marking a validation response. The two-argument constructor sets only the results and the code.
 */
using System;
using System.Collections.Generic;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Routing.Events
{
    public class ScanRouteJobEventArgs : EventArgs
    {
        public Dictionary<string, ScanIdResult> ScanIdResults { get; set; }
        public string VehicleId { get; set; }
        public WirelessResponseCodes ResponseCode { get; set; }
        public bool IsValidationResp { get; set; }
        public ScanRouteJobEventArgs() { }
        public ScanRouteJobEventArgs(Dictionary<string, ScanIdResult> scanIdResults, WirelessResponseCodes rspCode)
        {
            ScanIdResults = scanIdResults ;
            ResponseCode = rspCode;
        }

        public class ScanIdResult
        {
            public bool Status { get; set; }
            public string Desc { get; set; }
        }
    }
}
