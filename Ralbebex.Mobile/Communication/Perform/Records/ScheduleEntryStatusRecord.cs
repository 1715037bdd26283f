/*
 * Holds one status change of a schedule entry, with the time it took effect and a latitude and
 * longitude, as a record that is stored locally, exchanged as XML and exported as a CSV row. Each
 * int or DateTime has an XmlIgnore property that is stored, and a SQLite.Ignore string property
 * that carries it through XML via the base class helpers. scheduleEntryStatusId doubles as the
 * record's identity through both the guid property and GetGuid.
 */
using System;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Perform.Sync;
namespace Ralbebex.Mobile.Communication.Perform.Records
{
	[XmlType(TypeName = "ScheduleEntryStatus")]
	public class ScheduleEntryStatusRecord : EMobileRecord
	{
        public const String tableName = "ScheduleEntryStatusRecord";

        [XmlIgnore]
		public int scheduleEntryStatusId { get; set; }
        
        /// <summary>
        /// Serialized in place of the int scheduleEntryStatusId; the setter parses the XML text
        /// back into that int, which is also what guid and GetGuid return.
        /// </summary>
        [SQLite.Ignore]
   		[XmlElement("ScheduleEntryStatusId")]
   		public String scheduleEntryStatusIdAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (scheduleEntryStatusId); 
	    	}
		    set 
		    { 
		       	scheduleEntryStatusId = FromIntXmlStr (value); 
		    }
   		}
        [XmlIgnore]
		public int scheduleEntryId { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("ScheduleEntryId")]
   		public String scheduleEntryIdAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (scheduleEntryId); 
	    	}
		    set 
		    { 
		       	scheduleEntryId = FromIntXmlStr (value); 
		    }
   		}
        [XmlIgnore]
		public int scheduleEntry_LUID { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("ScheduleEntry_LUID")]
   		public String scheduleEntry_LUIDAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (scheduleEntry_LUID); 
	    	}
		    set 
		    { 
		       	scheduleEntry_LUID = FromIntXmlStr (value); 
		    }
   		}
        [XmlIgnore]
		public int scheduleEntryStatusTypeId { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("ScheduleEntryStatusTypeId")]
   		public String scheduleEntryStatusTypeIdAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (scheduleEntryStatusTypeId); 
	    	}
		    set 
		    { 
		       	scheduleEntryStatusTypeId = FromIntXmlStr (value); 
		    }
   		}
        [XmlIgnore]
		public DateTime effectiveDateTime { get; set; }
        
        /// <summary>
        /// The XML text is produced with ToUtcStr and read back with ToLocalTime, so the stored
        /// DateTime holds the converted value, not the raw string.
        /// </summary>
        [SQLite.Ignore]
        [XmlElement("EffectiveDateTime")]
        public String effectiveDateTimeUtc 
        {
			get 
			{
				return ToUtcStr(effectiveDateTime ); 
			}		    
			set 
			{
				effectiveDateTime = ToLocalTime(value); 
			}
        }
        /// <summary>
        /// Declared as int, so only whole numbers are held; the string form below goes through the
        /// same int helpers as the id fields.
        /// </summary>
        [XmlIgnore]
		public int latitude { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("Latitude")]
   		public String latitudeAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (latitude); 
	    	}
		    set 
		    { 
		       	latitude = FromIntXmlStr (value); 
		    }
   		}
        [XmlIgnore]
		public int longitude { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("Longitude")]
   		public String longitudeAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (longitude); 
	    	}
		    set 
		    { 
		       	longitude = FromIntXmlStr (value); 
		    }
   		}
        /// <summary>
        /// Reads and writes scheduleEntryStatusId directly; XmlIgnore keeps the id from appearing
        /// twice in the XML.
        /// </summary>
        [XmlIgnore]
		public int guid
		{
			get { return scheduleEntryStatusId; }
			set { scheduleEntryStatusId = value; }
		}

        public ScheduleEntryStatusRecord() : base()
        {
        }

		public override int GetGuid()
		{
			return scheduleEntryStatusId;
		}

		public override String GetTableName()
		{
			return tableName;
		}

		public override String GetCsvHeader()
		{
			// Nine columns, each with a trailing comma, in the order GetCsvData appends its
			// values; the fifth heading is the one filled from scheduleEntry_LUID.
			return "SyncStatus," +
				"Luid," +
				"ScheduleEntryStatusId," +
				"ScheduleEntryId," +
				"ScheduleEntryId_LUID," +
				"ScheduleEntryStatusTypeId," +
				"EffectiveDateTime," +
				"Latitude," +
				"Longitude," ;
		}

		public override String GetCsvData()
		{
			// Values go in header order; the DateTime and int values are passed to
			// CsvStringBuilder unchanged, so their text form is decided there.
			CsvStringBuilder strBuilder = new CsvStringBuilder ();

			strBuilder.Append (GetSyncStatusString (syncStatus));	//syncStatus
			strBuilder.Append (luid);	//Luid
			strBuilder.Append (scheduleEntryStatusId);	//scheduleEntryStatusId
			strBuilder.Append (scheduleEntryId);	//scheduleEntryId
			strBuilder.Append (scheduleEntry_LUID);	//scheduleEntry_LUID
			strBuilder.Append (scheduleEntryStatusTypeId);	//scheduleEntryStatusTypeId
			strBuilder.Append (effectiveDateTime);	//effectiveDateTime
			strBuilder.Append (latitude);	//latitude
			strBuilder.Append (longitude);	//longitude

			return strBuilder.ToString ();
		}
       }
}
