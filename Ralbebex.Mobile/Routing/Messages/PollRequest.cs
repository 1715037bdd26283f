/*
 * Builds the poll request under MLW, identifying the route, truck, trailer and a context string.
 * It implements IImmediateRequest through SendImmediately, which is XmlIgnore. That flag is
 * therefore never part of the XML payload and only travels with the object inside the app.
 */
using System.Diagnostics;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Messages;

namespace Ralbebex.Mobile.Routing.Messages
{
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "MLW", IsNullable = false)]
    public class PollRequest : BaseRequest, IImmediateRequest
    {
        public PollRequest() : base(Commands.Poll)
        {
        }

        /// <summary>
        /// Lets the same poll shape be sent under another command.
        /// </summary>
        public PollRequest(Commands cmd) : base(cmd)
        {
        }

        [XmlAttribute]
        public string RouteId { get; set; }

        [XmlAttribute]
        public string TruckId { get; set; }

        [XmlAttribute]
        public string TrailerId { get; set; }

        [XmlAttribute]
        public string Context { get; set; }

        [XmlIgnore]
        public bool SendImmediately { get; set; }
    }
}
