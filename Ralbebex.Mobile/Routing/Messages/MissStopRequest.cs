/*
 * Builds a miss-stop request on StatusMessageBaseRequest with the affected jobs and measures. The
 * parameterless constructor uses UnknownCommand, so callers pass the actual command.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Routing.Messages
{
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "MLW", IsNullable = false)]
    public class MissStopRequest : StatusMessageBaseRequest
    {
        public MissStopRequest() : this(Commands.UnknownCommand)
        {
        }

        public MissStopRequest(Commands cmd) : base(cmd)
        {
        }

        [XmlElement("Job")]
        public List<MessageJobElement> Jobs { get; set; }

        /// <summary>
        /// Each list item is written as its own element named Measures, with no wrapper.
        /// </summary>
        [XmlElement("Measures")]
        public List<MessageMeasuresElement> Measures { get; set; }
    }
}
