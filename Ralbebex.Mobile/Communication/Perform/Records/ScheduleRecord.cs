/*
 * Holds a user's schedule, with its vehicle, driver schedule, signature, person count, two byte
 * flags and three timestamps. It is stored locally, exchanged as XML, exported as a CSV row and
 * sent as a receipt dictionary. For int and DateTime values, an XmlIgnore property holds the
 * stored value, and a SQLite.Ignore string property converts it for XML through base class
 * helpers. String and byte members have no such twin and are serialized directly. scheduleId is
 * the identity returned by guid and GetGuid.
 */
using Ralbebex.Mobile.Communication.Perform.Sync;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
namespace Ralbebex.Mobile.Communication.Perform.Records
{
	[XmlType(TypeName = "Schedule")]
	public class ScheduleRecord : EMobileRecord
	{
        public const String tableName = "ScheduleRecord";

        [XmlIgnore]
		public int scheduleId { get; set; }
        
        /// <summary>
        /// Serialized in place of the int scheduleId; setting it from XML updates the id that guid
        /// and GetGuid read.
        /// </summary>
        [SQLite.Ignore]
   		[XmlElement("ScheduleId")]
   		public String scheduleIdAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (scheduleId); 
	    	}
		    set 
		    { 
		       	scheduleId = FromIntXmlStr (value); 
		    }
   		}
        [XmlIgnore]
		public int userId { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("UserId")]
   		public String userIdAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (userId); 
	    	}
		    set 
		    { 
		       	userId = FromIntXmlStr (value); 
		    }
   		}
        [XmlIgnore]
		public DateTime createdDateTime { get; set; }
        
        [SQLite.Ignore]
        [XmlElement("CreatedDateTime")]
        public String createdDateTimeUtc 
        {
			get 
			{
				return ToUtcStr(createdDateTime ); 
			}		    
			set 
			{
				createdDateTime = ToLocalTime(value); 
			}
        }
	
		/// <summary>
		/// A plain string with no conversion, so it goes to XML and storage as is; it has a CSV
		/// column but no entry in the receipt dictionary.
		/// </summary>
		[XmlElement("UserSignature")]
		public String userSignature { get; set; }
        [XmlIgnore]
		public int vehicleId { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("VehicleId")]
   		public String vehicleIdAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (vehicleId); 
	    	}
		    set 
		    { 
		       	vehicleId = FromIntXmlStr (value); 
		    }
   		}
        [XmlIgnore]
		public DateTime currentServerTime { get; set; }
        
        /// <summary>
        /// Passes currentServerTime through ToUtcStr when writing XML and through ToLocalTime when
        /// reading, the same conversion the other DateTime fields use.
        /// </summary>
        [SQLite.Ignore]
        [XmlElement("CurrentServerTime")]
        public String currentServerTimeUtc 
        {
			get 
			{
				return ToUtcStr(currentServerTime ); 
			}		    
			set 
			{
				currentServerTime = ToLocalTime(value); 
			}
        }
        [XmlIgnore]
		public int personCount { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("PersonCount")]
   		public String personCountAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (personCount); 
	    	}
		    set 
		    { 
		       	personCount = FromIntXmlStr (value); 
		    }
   		}
	
		/// <summary>
		/// Stored and serialized as a byte with no string twin, so XmlSerializer writes its numeric
		/// value directly; enableLoggingFl follows the same pattern.
		/// </summary>
		[XmlElement("AllowTurnOffRadioFl")]
		public byte allowTurnOffRadioFl { get; set; }
        [XmlIgnore]
		public int driverScheduleId { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("DriverScheduleId")]
   		public String driverScheduleIdAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (driverScheduleId); 
	    	}
		    set 
		    { 
		       	driverScheduleId = FromIntXmlStr (value); 
		    }
   		}
	
		[XmlElement("EnableLoggingFl")]
		public byte enableLoggingFl { get; set; }
        /// <summary>
        /// Has an XML string form and a CSV column like the other timestamps, but
        /// GetJsonDictionaryForReceipt does not include it.
        /// </summary>
        [XmlIgnore]
		public DateTime lastResequenceDateTime { get; set; }
        
        [SQLite.Ignore]
        [XmlElement("LastResequenceDateTime")]
        public String lastResequenceDateTimeUtc 
        {
			get 
			{
				return ToUtcStr(lastResequenceDateTime ); 
			}		    
			set 
			{
				lastResequenceDateTime = ToLocalTime(value); 
			}
        }
        /// <summary>
        /// Reads and writes scheduleId directly; XmlIgnore keeps the id from being written twice in
        /// the XML.
        /// </summary>
        [XmlIgnore]
		public int guid
		{
			get { return scheduleId; }
			set { scheduleId = value; }
		}

        public ScheduleRecord()
            : base()
        {
		}

		public override int GetGuid()
		{
			return scheduleId;
		}

		public override String GetTableName()
		{
			return tableName;
		}

		public override String GetCsvHeader()
		{
			// Thirteen columns, each followed by a comma including the last; the order must stay
			// in step with the Append calls in GetCsvData.
			return "SyncStatus," +
				"Luid," +
				"ScheduleId," +
				"UserId," +
				"CreatedDateTime," +
				"UserSignature," +
				"VehicleId," +
				"CurrentServerTime," +
				"PersonCount," +
				"AllowTurnOffRadioFl," +
				"DriverScheduleId," +
				"EnableLoggingFl," +
				"LastResequenceDateTime," ;
		}

		public override String GetCsvData()
		{
			// Appends thirteen values in header order, starting with the inherited sync status
			// text and luid; userSignature is passed through as the string it holds.
			CsvStringBuilder strBuilder = new CsvStringBuilder ();

			strBuilder.Append (GetSyncStatusString (syncStatus));	//syncStatus
			strBuilder.Append (luid);	//Luid
			strBuilder.Append (scheduleId);	//scheduleId
			strBuilder.Append (userId);	//userId
			strBuilder.Append (createdDateTime);	//createdDateTime
			strBuilder.Append (userSignature);	//userSignature
			strBuilder.Append (vehicleId);	//vehicleId
			strBuilder.Append (currentServerTime);	//currentServerTime
			strBuilder.Append (personCount);	//personCount
			strBuilder.Append (allowTurnOffRadioFl);	//allowTurnOffRadioFl
			strBuilder.Append (driverScheduleId);	//driverScheduleId
			strBuilder.Append (enableLoggingFl);	//enableLoggingFl
			strBuilder.Append (lastResequenceDateTime);	//lastResequenceDateTime

			return strBuilder.ToString ();
		}

        /// <summary>
        /// Returns a new dictionary on each call with nine of the properties under numeric string
        /// keys; userSignature and lastResequenceDateTime are left out, and the byte flags are
        /// boxed as bytes.
        /// </summary>
        public override Dictionary<string, object> GetJsonDictionaryForReceipt()
        {
            return new Dictionary<string, object>(){
                {"211", scheduleId},
                {"245", userId},
                {"65", createdDateTime},              
                {"248", vehicleId},
                {"68", currentServerTime},
                {"173", personCount},
                {"25", allowTurnOffRadioFl},      
                {"81", driverScheduleId},      
                {"85", enableLoggingFl},
            };

        }
    }
}
