using System.Collections.Generic;
namespace Ralbebex.Mobile.Core.Messages
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="Modules", IsNullable=false)]
    public partial class SyncResponseModules : Interfaces.ISyncResponseList
    {
        [System.Xml.Serialization.XmlElementAttribute("Module", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<SyncResponseModule> Module { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasData { get { return Module != null && Module.Count > 0; } }
    }

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="Module", IsNullable=false)]
    public partial class SyncResponseModule
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="boolean")]
        public bool Enabled { get; set; }
    }
}
