/*
 * Maps a wGlnResponse XML reply that holds status attributes and one inspection record.
 */
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Dvir.Model.Models;

namespace Ralbebex.Mobile.Dvir.Messages
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", ElementName = "wGlnResponse", IsNullable = false)]
    public class InspectionRecordResponse : IResponse
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type { get; set; }
        /// <summary>
        /// These attribute names match the property names exactly, so OrgId and Res are read from
        /// attributes named OrgId and Res, not the OrgID and ResCode spellings that the other
        /// wGlnResponse types use.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OrgId { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UTCOffset { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Res { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TStamp { get; set; }
        /// <summary>
        /// The record is read from an element named InspectionForms, not InspectionRecord.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("InspectionForms", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public InspectionRecord InspectionRecord { get; set; }
    }
}
