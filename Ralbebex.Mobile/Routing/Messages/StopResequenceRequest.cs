/*
 * Resequence request sent with the RESEQUENCE command under root MLW. It lists StopIndex entries,
 * each pairing a stop id with its sequence number.
 */
using Ralbebex.Mobile.Communication.Enums;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Messages
{
    /// <remarks/>
    [XmlRoot("MLW")]
    public class StopResequenceRequest : BaseRouteRequest, IStopResequenceRequest
    {
        public List<StopIndex> StopIndices { get; set; }
        public StopResequenceRequest()
            : base(Commands.RESEQUENCE)
        {
        }
    }
}
