using System.Collections.Generic;
namespace Ralbebex.Mobile.Core.Messages
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="PurposeCategories", IsNullable=false)]
    public partial class SyncResponsePurposeCategories : Interfaces.ISyncResponseList
    {
        [System.Xml.Serialization.XmlElementAttribute("PurposeCategory", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<SyncResponsePurposeCategory> PurposeCategory { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasData { get { return PurposeCategory != null && PurposeCategory.Count > 0; } }
    }
}
