using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Core.Messages;

namespace Ralbebex.Mobile.Communication.Messages
{
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", ElementName = "MLW", IsNullable = false)]
    public class SyncRequest : DeviceInfoRequest
    {
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string OrgId { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string DevId { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string TStamp { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string AppMode { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Locale { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string CfgTStamp { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string MdTStamp { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string LclTStamp { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string LgTStamp { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string AppV { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string AppN { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public bool IsActivation { get; set; }
    }
}
