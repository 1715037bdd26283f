/*
 * Builds the group-stops request on the resequence base with Commands.GroupStops; every stop being
 * grouped is written as a repeated SourceStop element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Routing.Messages
{
    [XmlRoot("MLW")]
    public class GroupStopsRequest : StopUpdateAndResequenceRequest
    {
        public GroupStopsRequest() : base(Commands.GroupStops)
        {
        }

        [XmlElement("SourceStop")]
        public List<StopUpdateElement> SourceStops { get; set; }
    }
}
