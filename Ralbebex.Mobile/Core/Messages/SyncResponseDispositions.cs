using System.Collections.Generic;
namespace Ralbebex.Mobile.Core.Messages
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="Dispositions", IsNullable=false)]
    public partial class SyncResponseDispositions : Interfaces.ISyncResponseList
    {
        [System.Xml.Serialization.XmlElementAttribute("Disposition", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<SyncResponseDisposition> List { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasData { get { return List != null && List.Count > 0; } }
    }

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="Disposition", IsNullable=false)]
    public partial class SyncResponseDisposition
    {
        [System.Xml.Serialization.XmlAttributeAttribute("Id")]
        public string DispositionId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Label { get; set; }
    }
}
