using System.Collections.Generic;
namespace Ralbebex.Mobile.Core.Messages
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="Licenses", IsNullable=false)]
    public partial class SyncResponseLicences : Interfaces.ISyncResponseList
    {
        [System.Xml.Serialization.XmlElementAttribute("License", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<SyncResponseLicence> License { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasData { get { return License != null && License.Count > 0; } }
    }

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="License", IsNullable=false)]
    public partial class SyncResponseLicence
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key { get; set; }
    }
}
