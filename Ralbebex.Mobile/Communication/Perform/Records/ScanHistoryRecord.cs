/*
 * Holds one scan event as a record that is stored locally, exchanged as XML, exported as a CSV row
 * and sent as a receipt dictionary. Each int or DateTime value lives in an XmlIgnore property that
 * is the stored value. A paired SQLite.Ignore string property carries that value through XML by
 * calling the base class helpers in both directions. GetCsvHeader and GetCsvData must list columns
 * in the same order, and GetJsonDictionaryForReceipt reads the same properties under numeric
 * string keys.
 */
using Ralbebex.Mobile.Communication.Perform.Sync;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
namespace Ralbebex.Mobile.Communication.Perform.Records
{
    [XmlType(TypeName = "ScanHistory")]
    public class ScanHistoryRecord : EMobileRecord
    {

        public const String tableName = "ScanHistoryRecord";

        [XmlIgnore]
		public int objectTypeId { get; set; }
        
        /// <summary>
        /// Only this string form is written to and read from XML, under ObjectTypeId, while SQLite
        /// skips it so the int objectTypeId stays the stored column; the setter parses back through
        /// FromIntXmlStr, so the string and the int always show one value.
        /// </summary>
        [SQLite.Ignore]
   		[XmlElement("ObjectTypeId")]
   		public String objectTypeIdAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (objectTypeId); 
	    	}
		    set 
		    { 
		       	objectTypeId = FromIntXmlStr (value); 
		    }
   		}
        [XmlIgnore]
		public int objectId { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("ObjectId")]
   		public String objectIdAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (objectId); 
	    	}
		    set 
		    { 
		       	objectId = FromIntXmlStr (value); 
		    }
   		}
        [XmlIgnore]
		public int object_LUID { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("Object_LUID")]
   		public String object_LUIDAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (object_LUID); 
	    	}
		    set 
		    { 
		       	object_LUID = FromIntXmlStr (value); 
		    }
   		}
        [XmlIgnore]
		public int scanTypeId { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("ScanTypeId")]
   		public String scanTypeIdAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (scanTypeId); 
	    	}
		    set 
		    { 
		       	scanTypeId = FromIntXmlStr (value); 
		    }
   		}
        [XmlIgnore]
		public DateTime effectiveDateTime { get; set; }
        
        /// <summary>
        /// Unlike the int pairs, the XML text is produced by ToUtcStr and read back through
        /// ToLocalTime, so effectiveDateTime holds the converted time rather than the raw string.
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
		public int serviceReceipt_LUID { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("ServiceReceipt_LUID")]
   		public String serviceReceipt_LUIDAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (serviceReceipt_LUID); 
	    	}
		    set 
		    { 
		       	serviceReceipt_LUID = FromIntXmlStr (value); 
		    }
   		}
        /// <summary>
        /// Has no XML string twin and no CSV column, so in this class it is read only by
        /// GetJsonDictionaryForReceipt.
        /// </summary>
        [XmlIgnore]
		public int correlationID { get; set; }

        public ScanHistoryRecord():base()
        {
		}

		/// <summary>
		/// Returns a constant 0 rather than any of the ids, so every ScanHistoryRecord reports the
		/// same value through GetGuid.
		/// </summary>
		public override int GetGuid()
		{
			return 0;
		}

		public override String GetTableName()
		{
			return tableName;
		}

		public override String GetCsvHeader()
		{
			// Each column name carries a trailing comma, the last one included, and the order must
			// match the Append calls in GetCsvData.
			return "SyncStatus," +
				"Luid," +
				"ObjectTypeId," +
				"ObjectId," +
				"Object_LUID," +
				"ScanTypeId," +
				"EffectiveDateTime," +
				"ScheduleEntryId," +
				"ScheduleEntry_LUID," +
				"ServiceReceipt_LUID," ;
		}

		public override String GetCsvData()
		{
			// Appends one value per header column in header order; syncStatus and luid are
			// inherited from the base record.
			CsvStringBuilder strBuilder = new CsvStringBuilder ();

			strBuilder.Append (GetSyncStatusString (syncStatus));	//syncStatus
			strBuilder.Append (luid);	//Luid
			strBuilder.Append (objectTypeId);	//objectTypeId
			strBuilder.Append (objectId);	//objectId
			strBuilder.Append (object_LUID);	//object_LUID
			strBuilder.Append (scanTypeId);	//scanTypeId
			strBuilder.Append (effectiveDateTime);	//effectiveDateTime
			strBuilder.Append (scheduleEntryId);	//scheduleEntryId
			strBuilder.Append (scheduleEntry_LUID);	//scheduleEntry_LUID
			strBuilder.Append (serviceReceipt_LUID);	//serviceReceipt_LUID

			return strBuilder.ToString ();
		}



    /// <summary>
    /// Builds a fresh dictionary on every call, boxing the int and DateTime values under numeric
    /// string keys; correlationID appears here although the CSV leaves it out.
    /// </summary>
    public override Dictionary<string, object> GetJsonDictionaryForReceipt()
    {
      return new Dictionary<string, object>(){
      {"132", objectTypeId},
      {"131", objectId},
      {"130", object_LUID},
      {"204", scanTypeId},
      {"82", effectiveDateTime},
      {"207", scheduleEntryId},
      {"206", scheduleEntry_LUID},
      {"221", serviceReceipt_LUID},
      {"62", correlationID}
      };
    }
  }
}
