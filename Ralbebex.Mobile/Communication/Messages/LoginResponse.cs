using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using Ralbebex.Mobile.Core.Messages;

namespace Ralbebex.Mobile.Communication.Messages
{
    [GeneratedCode("xsd", "4.0.30319.18020")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", ElementName = "wGlnResponse", IsNullable = false)]
    public class LoginResponse : ConfigResponseBase
    {
        [XmlAttribute()]
        public string Name { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string OrgName { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string GroupName { get; set; }
    }
}
