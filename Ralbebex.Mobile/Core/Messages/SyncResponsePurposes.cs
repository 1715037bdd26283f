using System.Collections.Generic;
namespace Ralbebex.Mobile.Core.Messages
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="Purposes", IsNullable=false)]
    public partial class SyncResponsePurposes : Interfaces.ISyncResponseList
    {
        [System.Xml.Serialization.XmlElementAttribute("Purpose", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<SyncResponsePurpose> Purpose { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasData { get { return Purpose != null && Purpose.Count > 0; } }
    }
}
