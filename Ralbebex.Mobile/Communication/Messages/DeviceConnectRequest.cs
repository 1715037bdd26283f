/*
 * Describes the device connect exchange: a request that identifies the handset and application,
 * and a response that assigns a device id and group. The request derives from DeviceInfoRequest
 * rather than BaseRequest, so construction fills only the manufacturer, model and OS attributes.
 * Cmd, OrgId, TStamp and the hardware identifiers stay null until the caller sets them, and null
 * ones are left out of the MLW element. The application name and version travel as attributes of a
 * nested Application element, and the response reads DevId and GroupName alongside the inherited
 * group and response attributes.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Communication.Messages
{
    /// <remarks/>
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", ElementName = "MLW", IsNullable = false)]
    public class DeviceConnectRequest : DeviceInfoRequest
    {
        /// <remarks/>
        [XmlElement()]
        public MLWApplication Application { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string OrgId { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string DevT { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string MacAddress { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string ESN { get; set; }

        /// <summary>
        /// Written as a HardwareId attribute on the root, next to ESN, SIM and IMEI.
        /// </summary>
        [XmlAttribute()]
        public string HardwareId { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string SIM { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string IMEI { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string TStamp { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Pwd { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Name { get; set; }
    }

    /// <remarks/>
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class MLWApplication
    {
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Name { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Version { get; set; }
    }

    /// <remarks/>
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", ElementName = "wGlnResponse", IsNullable = false)]
    public class DeviceConnectResponse : BaseGroupResponse
    {
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string DevId { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string GroupName { get; set; }
    }
}
