/*
 * Contract for a stop's name, keys, type, address and routing status, with read-only flags such as
 * IsDepot and HasFinalStatus that implementers compute.
 */
using Ralbebex.Mobile.Routing.Model.Enums;

namespace Ralbebex.Mobile.Routing.Model.Interfaces
{
    public interface IStopInfo
    {

        string StopName { get; set; }

        bool IsDepot { get; }
        StopTypes StopType { get; set; }
        string StopKey { get; set; }
        string StopId { get; set; }
        string Address { get; set; }
        string Address2 { get; set; }
        string City { get; set; }
        string PCode { get; set; }
        string State { get; set; }
        
        bool InProgress { get; }
        bool HasFinalStatus { get; }
        bool IsBreak { get; }
        /// <summary>
        /// RoutingStatus values 1000 and above have no XmlEnum code.
        /// </summary>
        RoutingStatus Status { get; set; }
        bool IsStartOrFinalDepot { get; }
    }
}
