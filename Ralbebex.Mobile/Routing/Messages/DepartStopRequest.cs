/*
 * Builds the depart-stop request on top of StopUpdateRequest with Commands.DepartStop. The
 * departure time is sent as a child element rather than an attribute.
 */
using System;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Routing.Messages
{
    [XmlRoot("MLW")]
    public class DepartStopRequest : StopUpdateRequest
    {
        public DepartStopRequest() : base(Commands.DepartStop)
        {
        }

        [XmlIgnore]
        public DateTime DepartTime { get; set; }

        [XmlElement("DepartTime")]
        public string DepartTimeXml
        {
            // The DepartTime element is formatted through DateTimeUtil with false as the second
            // argument, where MessageFieldElement.TStampXml passes true.
            get { return DateTimeUtil.ToValidwGLNDateTimeStr(DepartTime, false); }
            set { DepartTime = DateTimeUtil.ParsewGlnDateTime(value); }
        }
    }
}
