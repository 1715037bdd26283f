/*
 * Defines the root InspectionRecord XML document and the DVSC_InspectionRecord row. It carries
 * driver, device and organization attributes, start and end times, the forms list and a signature
 * image. Inspection type and formality are held as enums kept out of both XML and the table.
 * String properties carry those two values as XML elements. IsInspectionInProgress is excluded
 * from XML only.
 */
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.Dvir.Model.Enums;
using SQLite;
using System;
using System.Diagnostics;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ralbebex.Mobile.Core.Models;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Dvir.Model.Models
{
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "InspectionRecord", IsNullable = false)]
    [Table("DVSC_InspectionRecord")]
    public class InspectionRecord : EntityBase, IComparable
    {
        #region Serialized Properties
        [XmlAttribute(AttributeName = "Driver")]
        public string Driver { get; set; }

        [XmlAttribute(AttributeName = "DriverKey")]
        public string DriverKey { get; set; }

        [XmlAttribute(AttributeName = "DeviceID")]
        public string DeviceID { get; set; }

        [XmlAttribute(AttributeName = "Organization")]
        public string Organization { get; set; }

        [XmlAttribute(AttributeName = "InspectionReportID")]
        public string InspectionReportID { get; set; }

        [XmlIgnore]
        [Ignore]
        public ModelEnums.InspectionType InspectionRecordType { get; set; }
        /// <summary>
        /// Writes the enum name. Reading parses it with EnumUtil.Parse, falling back to PRETRIP.
        /// This property has no Ignore, unlike the enum.
        /// </summary>
        [XmlElement("InspectionType")]
        public string InspectionRecordTypeXml
        {
            get => InspectionRecordType.ToString();
            set => InspectionRecordType = EnumUtil.Parse<ModelEnums.InspectionType>(value, ModelEnums.InspectionType.PRETRIP);
        }

        [XmlIgnore]
        [Ignore]
        public ModelEnums.InspectionFormality InspectionFormality { get; set; }
        /// <summary>
        /// Same pattern as the type, with FORMAL as the fallback.
        /// </summary>
        [XmlElement("InspectionFormality")]
        public string InspectionFormalityXml
        {
            get => InspectionFormality.ToString();
            set => InspectionFormality = EnumUtil.Parse<ModelEnums.InspectionFormality>(value, ModelEnums.InspectionFormality.FORMAL);
        }

        [XmlIgnore]
        public bool IsInspectionInProgress { set; get; }

        /// <summary>
        /// Written in xs:dateTime form. An unset time is written as default(DateTime).
        /// </summary>
        [XmlAttribute("InspectionStartTime", DataType = "dateTime")]
        public DateTime InspectionStartTime { get; set; }

        [XmlAttribute("InspectionEndTime", DataType = "dateTime")]
        public DateTime InspectionEndTime { get; set; }

        /// <summary>
        /// Starts as an empty wrapper whose InspectionForms list is null.
        /// </summary>
        [Ignore]
        [XmlElement(ElementName = "InspectionForms")]
        public ListInspectionForms ListInspectionForms { get; set; } = new ListInspectionForms();

        [Ignore]
        [XmlElement("UserSignatureTid", Form = XmlSchemaForm.Unqualified)]
        public ImageServerMedia UserSignature { get; set; }

        #endregion

        #region Transitory Methods
        /// <summary>
        /// Ignores both the argument and this instance. It returns an otherwise default record
        /// whose Id is a new GUID string.
        /// </summary>
        public InspectionRecord FromXml(InspectionRecord form)
        {
            String uniqueId = Guid.NewGuid().ToString();
            
            return new InspectionRecord
            {
                Id = uniqueId
            };
        }
        #endregion

    }
}
