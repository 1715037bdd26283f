/*
 * Maps the XML reply to an inspection upload, rooted at wGlnResponse, with an InspectionRecordID
 * and a FormID for each stored record.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Interfaces;

namespace Ralbebex.Mobile.Dvir.Messages
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "wGlnResponse", IsNullable = false)]
    public class InspectionRecordUploadResponse : IRequest
    {
        /// <summary>
        /// Unlike in the request types, Cmd is an XML attribute here and is read from the reply.
        /// </summary>
        [XmlAttribute]
        public string Cmd { get; set; }
        /// <summary>
        /// Record elements sit directly under the root with no wrapper element, and each one
        /// becomes one list entry.
        /// </summary>
        [XmlElement(ElementName = "Record")]
        public List<InspectionRecordReponse> InspectionRecordReponse { get; set; }
        [XmlAttribute(AttributeName = "TStamp")]
        public string TStamp { get; set; }
        [XmlAttribute(AttributeName = "Res")]
        public string Res { get; set; }
    }

    [XmlRoot(ElementName = "Record")]
    public class InspectionRecordReponse
    {
        [XmlAttribute(AttributeName = "InspectionRecordID")]
        public string InspectionRecordID { get; set; }
        [XmlAttribute(AttributeName = "FormID")]
        public string FormID { get; set; }
    }
}
