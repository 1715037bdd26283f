/*
 * Holds one media entry tied to a service and maps it between a local row, the Media XML element
 * and a CSV line. Int fields are stored once and cross XML as strings through ToIntXmlStr and
 * FromIntXmlStr. captureDateTime is stored as a DateTime and crosses XML through ToUtcStr on write
 * and ToLocalTime on read. note, imageData and lastFl bind to XML directly.
 */
using System;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType(TypeName = "Media")]
    public class MediaRecord : EMobileRecord
    {
        public const string tableName = "MediaRecord";


        [XmlIgnore]
        public int mediaId { get; set; }

        [SQLite.Ignore]
        [XmlElement("MediaId")]
        public String mediaIdAsStr
        {
            get { return ToIntXmlStr(mediaId); }
            set { mediaId = FromIntXmlStr(value); }
        }


        [XmlElement("Note")]
        public String note { get; set; }

        [XmlIgnore]
        public int serviceID { get; set; }

        [SQLite.Ignore]
        [XmlElement("ServiceID")]
        public String serviceIDAsStr
        {
            get { return ToIntXmlStr(serviceID); }
            set { serviceID = FromIntXmlStr(value); }
        }


        [XmlIgnore]
        public int service_LUID { get; set; }

        [SQLite.Ignore]
        [XmlElement("Service_LUID")]
        public String service_LUIDAsStr
        {
            get { return ToIntXmlStr(service_LUID); }
            set { service_LUID = FromIntXmlStr(value); }
        }


        [XmlElement("ImageData")]
        public String imageData { get; set; }

        /// <summary>
        /// The stored capture time. The XML twin below converts it outward with ToUtcStr on every
        /// read and back with ToLocalTime on every write, so the DateTime is the value the table
        /// and CSV see.
        /// </summary>
        [XmlIgnore]
        public DateTime captureDateTime { get; set; }

        /// <summary>
        /// The element name is CaptureDatetime, with a lowercase t. XmlSerializer matches element
        /// names case-sensitively, so incoming XML must use this exact spelling or this setter is
        /// never called.
        /// </summary>
        [SQLite.Ignore]
        [XmlElement("CaptureDatetime")]
        public String captureDateTimeUtc
        {
            get { return ToUtcStr(captureDateTime); }
            set { captureDateTime = ToLocalTime(value); }
        }


        [XmlIgnore]
        public int sequence { get; set; }

        [SQLite.Ignore]
        [XmlElement("Sequence")]
        public String sequenceAsStr
        {
            get { return ToIntXmlStr(sequence); }
            set { sequence = FromIntXmlStr(value); }
        }


        [XmlElement("LastFl")]
        public Byte lastFl { get; set; }



        [XmlIgnore]
        public int guid 
        { 
            get { return mediaId; }
            set { mediaId = value; }
        }

        public override int GetGuid()
        {
            return mediaId;
        }
        public override String GetTableName()
        {
            return tableName;
        }
        /// <summary>
        /// Ten headings matching GetCsvData's appends one for one. A new column must go at the same
        /// position in both methods, or the values after it shift under the wrong names.
        /// </summary>
        public override String GetCsvHeader()
        {
            return "SyncStatus,"+
                    "Luid,"+
                    "MediaId,"+
                    "Note,"+
                    "ServiceID,"+
                    "Service_LUID,"+
                    "ImageData,"+
                    "CaptureDateTime,"+
                    "Sequence,"+
                    "LastFl,";
        }
        /// <summary>
        /// captureDateTime is appended as the DateTime itself, not as the ToUtcStr text the XML
        /// side uses. The CSV therefore carries whatever form CsvStringBuilder gives a DateTime.
        /// </summary>
        public override String GetCsvData()
        {
            CsvStringBuilder csvStringBuilder = new CsvStringBuilder();
            csvStringBuilder.Append(GetSyncStatusString(syncStatus));
            csvStringBuilder.Append(luid);
            csvStringBuilder.Append(mediaId);
            csvStringBuilder.Append(note);
            csvStringBuilder.Append(serviceID);
            csvStringBuilder.Append(service_LUID);
            csvStringBuilder.Append(imageData);
            csvStringBuilder.Append(captureDateTime);
            csvStringBuilder.Append(sequence);
            csvStringBuilder.Append(lastFl);
            return csvStringBuilder.ToString();
        }

    }
}
