/*
 * Maps a wGlnResponse XML reply that holds the latest inspection record for an asset, along with
 * status attributes, any asset errors and a report ID.
 */
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Dvir.Model.Models;

namespace Ralbebex.Mobile.Dvir.Messages
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", ElementName = "wGlnResponse", IsNullable = false)]
    public class LastInspectionRecordResponse : IResponse
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type { get; set; }
        /// <summary>
        /// Uses the OrgID and ResCode spellings, matching InspectionFormResponse rather than
        /// InspectionRecordResponse.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "OrgID")]
        public string OrgId { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UTCOffset { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "ResCode")]
        public string Res { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TStamp { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Errors")]
        public AssetError AssetError { get; set; }
        /// <summary>
        /// The report ID is a root attribute, separate from the nested InspectionRecord element.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "InspectionReportID")]
        public string InspectionReportID { get; set; }
        /// <summary>
        /// Mapped to a LastInspectionRecord model, not the InspectionRecord type that other
        /// responses use.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("InspectionRecord", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LastInspectionRecord InspectionRecord { get; set; }
    }
}
