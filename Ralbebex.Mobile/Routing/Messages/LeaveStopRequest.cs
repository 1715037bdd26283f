/*
 * Builds the leave-stop request under MLW, identifying the stop by StopId and LocationKey.
 */
using System.Diagnostics;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Routing.Messages
{
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "MLW", IsNullable = false)]
    public class LeaveStopRequest : BaseRouteRequest
    {
        /// <summary>
        /// Lets callers send this same stop-identifying shape under a different command.
        /// </summary>
        public LeaveStopRequest(Commands cmd) : base(cmd)
        {
        }

        /// <summary>
        /// The parameterless constructor, which XmlSerializer requires, fixes the command to
        /// LeaveStop.
        /// </summary>
        public LeaveStopRequest() : this(Commands.LeaveStop)
        {
        }

        [XmlAttribute]
        public string StopId { get; set; }

        [XmlAttribute]
        public string LocationKey { get; set; }
    }
}
