using System.Collections.Generic;
namespace Ralbebex.Mobile.Core.Messages
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="MasterData", IsNullable=false)]
    public partial class SyncResponseMasterData
    {
        [System.Xml.Serialization.XmlElementAttribute("DataSet", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<SyncResponseMasterDataDataSet> DataSet { get; set; }

        /// <summary>
        /// Read from the TStamp attribute as raw text with no date parsing.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TStamp { get; set; }
    }

    /// <summary>
    /// A named set of master-data rows, e.g. "CannedMessages".
    /// </summary>
    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class SyncResponseMasterDataDataSet
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<SyncResponseMasterDataDataSetItem> Item { get; set; }
    }

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class SyncResponseMasterDataDataSetItem
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string message { get; set; }
    }
}
