using System.Collections.Generic;
namespace Ralbebex.Mobile.Core.Messages
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="Assets", IsNullable=false)]
    public partial class SyncResponseAssets : Interfaces.ISyncResponseList
    {
        [System.Xml.Serialization.XmlElementAttribute("Asset", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<SyncResponseAsset> Asset { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasData { get { return Asset != null && Asset.Count > 0; } }
    }

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="Asset", IsNullable=false)]
    public partial class SyncResponseAsset
    {
        [System.Xml.Serialization.XmlAttributeAttribute("Id")]
        public string AssetId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AlternateKey { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type { get; set; }

        /// <summary>
        /// Trucks are the vehicles a driver can select; other asset types (trailers) are not.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsVehicle { get { return string.Equals(Type, "Truck", System.StringComparison.OrdinalIgnoreCase); } }
    }
}
