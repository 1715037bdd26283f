using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Communication.Messages
{
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", ElementName = "wGlnResponse", IsNullable = false)]

    public class SyncResponse : ConfigResponseBase
    {
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string url { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string orderurl { get; set; }
    }
}
