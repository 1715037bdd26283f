/*
 * Maps a wGlnResponse XML reply that carries status attributes, any asset errors and the nested
 * inspection forms for an asset. InspectionFormResponse holds the root attributes and wraps
 * InspectionResponse, which holds the forms list, so callers reach the forms through
 * InspectionResponse.ListInspectionForms.
 */
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Dvir.Model.Models;

namespace Ralbebex.Mobile.Dvir.Messages
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [XmlRoot(Namespace = "", ElementName = "wGlnResponse", IsNullable = false)]
    public class InspectionFormResponse : IResponse
    {
        [XmlAttribute]
        public string Type { get; set; }
        /// <summary>
        /// The XML attribute is spelled OrgID, so the AttributeName must stay even if the property
        /// is renamed.
        /// </summary>
        [XmlAttribute(AttributeName = "OrgID")]
        public string OrgId { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UTCOffset { get; set; }
        /// <summary>
        /// Read from the ResCode attribute; a reply with only a Res attribute leaves this null.
        /// </summary>
        [XmlAttribute(AttributeName = "ResCode")]
        public string Res { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TStamp { get; set; }
        /// <summary>
        /// Both inspection-for flags stay raw strings, and no parsing to bool happens here.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string InspectionForHook { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string InspectionForDrop { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Errors")]
        public AssetError AssetError { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "InspectionResponse")]
        public InspectionResponse InspectionResponse { get; set; }
    }

    /// <summary>
    /// XmlRoot applies only when this type is serialized alone; nested inside
    /// InspectionFormResponse, the element name comes from the property's XmlElement.
    /// </summary>
    [XmlRoot(ElementName = "InspectionResponse")]
    public class InspectionResponse
    {
        [XmlElement(ElementName = "InspectionForms")]
        public ListInspectionForms ListInspectionForms { get; set; }
    }
}
