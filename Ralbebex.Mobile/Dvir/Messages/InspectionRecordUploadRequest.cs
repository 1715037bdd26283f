/*
 * Builds the XML document uploaded for one completed inspection, rooted at an InspectionRecord
 * element. Driver, device, organization, inspection type and timing go out as attributes. The
 * signature image, GPS position and filled-in forms become child elements. InspectionForms is a
 * separate wrapper type that holds a forms list under an InspectionForm element.
 */
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Routing.Messages;

namespace Ralbebex.Mobile.Dvir.Messages
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", ElementName = "InspectionRecord", IsNullable = false)]
    public class InspectionRecordUploadRequest : IRequest
    {
        [XmlIgnore]
        public string Cmd { get; set; }
        /// <summary>
        /// Not written to the XML and kept only on the object.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string InspectionRecordID { get; set; }
        /// <summary>
        /// The signature is written as a UserSignatureTid element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("UserSignatureTid", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ImageServerMedia UserSignature { get; set; }
        /// <summary>
        /// Start and end times are plain strings, so their format is whatever the caller sets.
        /// </summary>
        [XmlAttribute(AttributeName = "InspectionStartTime")]
        public string InspectionStartTime { get; set; }
        [XmlAttribute(AttributeName = "InspectionEndTime")]
        public string InspectionEndTime { get; set; }
        [XmlAttribute(AttributeName = "Driver")]
        public string Driver { get; set; }
        [XmlAttribute(AttributeName = "DriverKey")]
        public string DriverKey { get; set; }
        [XmlAttribute(AttributeName = "DeviceID")]
        public string DeviceID { get; set; }
        [XmlAttribute(AttributeName = "Organization")]
        public string Organization { get; set; }
        [XmlAttribute(AttributeName = "InspectionType")]
        public string InspectionType { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("GPS", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GpsElement Gps { get; set; }
        /// <summary>
        /// Starts as an empty list object, so callers can add forms without a null check.
        /// </summary>
        [XmlElement(ElementName = "InspectionForms")]
        public ListInspectionForms ListInspectionForms { get; set; } = new ListInspectionForms();
    }

    [XmlRoot(ElementName = "InspectionForms")]
    public class InspectionForms
    {
        [XmlElement(ElementName = "InspectionForm")]
        public ListInspectionForms InspectionForm { get; set; }
    }
}
