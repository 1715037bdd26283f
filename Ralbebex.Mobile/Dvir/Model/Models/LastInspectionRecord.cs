/*
 * Summarizes an asset's latest inspection, stored in DVSC_LastInspectionRecord. It holds times,
 * reporting driver, device, organization, type and report ID as string attributes, plus one
 * embedded InspectionForm. Its XML root name is the same as InspectionRecord's, so the type given
 * to the serializer decides which shape is read.
 */
using GARVEVEX.Foundation.Core.Models;
using SQLite;
using System;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Dvir.Model.Models
{
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "InspectionRecord", IsNullable = false)]
    [Table("DVSC_LastInspectionRecord")]
    public class LastInspectionRecord : EntityBase, IComparable
    {
        #region Serialized Properties
        /// <summary>
        /// Kept out of the table, so the embedded form travels only in XML.
        /// </summary>
        [Ignore]
        [XmlElement("InspectionForm")]
        public InspectionForm InspectionForm { get; set; }

        [XmlAttribute(AttributeName = "LastInspectionStartTime")]
        public string LastInspectionStartTime { get; set; }

        [XmlAttribute(AttributeName = "LastInspectionEndTime")]
        public string LastInspectionEndTime { get; set; }

        [XmlAttribute(AttributeName = "LastReportedTime")]
        public string LastReportedTime { get; set; }

        [XmlAttribute(AttributeName = "LastReportedDriver")]
        public string LastReportedDriver { get; set; }

        [XmlAttribute(AttributeName = "LastReportedDriverKey")]
        public string LastReportedDriverKey { get; set; }

        [XmlAttribute(AttributeName = "LastReportedDeviceID")]
        public string LastReportedDeviceID { get; set; }

        [XmlAttribute(AttributeName = "Organization")]
        public string Organization { get; set; }

        [XmlAttribute(AttributeName = "SubOrganization")]
        public string SubOrganization { get; set; }

        [XmlAttribute(AttributeName = "LastInspectionType")]
        public string LastInspectionType { get; set; }

        [XmlAttribute("InspectionReportID")]
        public string LastInspectionReportID { get; set; }

        #endregion

        /// <summary>
        /// Defaults to false and is never written to XML.
        /// </summary>
        [XmlIgnore]
        public bool IsLocal { get; set; } = false;

        #region Transitory Methods
        /// <summary>
        /// Like InspectionRecord.FromXml, it discards its argument and returns a record carrying
        /// only a fresh GUID Id.
        /// </summary>
        public LastInspectionRecord FromXml(LastInspectionRecord form)
        {
            String uniqueId = Guid.NewGuid().ToString();

            return new LastInspectionRecord
            {
                Id = uniqueId
            };
        }
        #endregion
    }
}
