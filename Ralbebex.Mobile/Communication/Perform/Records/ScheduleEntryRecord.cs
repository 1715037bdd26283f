/*
 * Holds one schedule stop as a record with four outputs: XmlSerializer reads and writes it as a
 * ScheduleEntry element, sqlite-net stores it in a table, and the sync layer pulls a CSV row and a
 * numbered receipt dictionary from it. Most int and DateTime fields come in pairs. The typed
 * property is the table column and is hidden from XML, while a string twin, hidden from the table,
 * is what XmlSerializer sees, converting through the base helpers. GetCsvHeader and GetCsvData
 * must list their columns in matching order. GetGuid, guid and scheduleEntryId all share one
 * value.
 */
using System;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Perform.Sync;
using System.Collections.Generic;
namespace Ralbebex.Mobile.Communication.Perform.Records
{
	/// <summary>
	/// One stop on the day's schedule; scheduleEntryId is both its guid and the result of GetGuid.
	/// </summary>
	[XmlType(TypeName = "ScheduleEntry")]
	public class ScheduleEntryRecord : EMobileRecord
	{
        /// <summary>
        /// GetTableName returns this constant. It equals the class name, which is also the table
        /// name sqlite-net uses by default when no Table attribute is given, as here.
        /// </summary>
        public const String tableName = "ScheduleEntryRecord";

        /// <summary>
        /// Stored column holding the stop's server id. GetGuid and the guid alias both read it, and
        /// a record whose id was never set reports 0, the int default.
        /// </summary>
        [XmlIgnore]
		public int scheduleEntryId { get; set; }
        
        /// <summary>
        /// SQLite.Ignore keeps this twin out of the table, and XmlElement makes it the XML form of
        /// scheduleEntryId, so XmlSerializer handles the id as text through ToIntXmlStr and
        /// FromIntXmlStr.
        /// </summary>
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
		       	// Deserialization lands here: the parsed value overwrites scheduleEntryId, and
		       	// through the guid alias the guid changes with it.
		       	scheduleEntryId = FromIntXmlStr (value); 
		    }
   		}
        [XmlIgnore]
		public int scheduleId { get; set; }
        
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
		public int scheduleEntryNumber { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("ScheduleEntryNumber")]
   		public String scheduleEntryNumberAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (scheduleEntryNumber); 
	    	}
		    set 
		    { 
		       	scheduleEntryNumber = FromIntXmlStr (value); 
		    }
   		}
        /// <summary>
        /// Kept as a DateTime column. On the wire it goes through createdDateTimeUtc, whose getter
        /// runs ToUtcStr and whose setter runs ToLocalTime; every DateTime in this class follows
        /// the same pattern.
        /// </summary>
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
        /// One of three separate sequence fields. expectedSequence, actualSequence and
        /// currentSequence each have their own column and XML element, and nothing in this class
        /// copies one into another.
        /// </summary>
        [XmlIgnore]
		public int expectedSequence { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("ExpectedSequence")]
   		public String expectedSequenceAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (expectedSequence); 
	    	}
		    set 
		    { 
		       	expectedSequence = FromIntXmlStr (value); 
		    }
   		}
        /// <summary>
        /// In the CSV this becomes ExpectedStartTime and its partner becomes ExpectedEndTime; in
        /// the receipt they go under keys 94 and 87.
        /// </summary>
        [XmlIgnore]
		public DateTime expectedStartDateTime { get; set; }
        
        [SQLite.Ignore]
        [XmlElement("ExpectedStartDateTime")]
        public String expectedStartDateTimeUtc 
        {
			get 
			{
				return ToUtcStr(expectedStartDateTime ); 
			}		    
			set 
			{
				expectedStartDateTime = ToLocalTime(value); 
			}
        }
        [XmlIgnore]
		public DateTime expectedEndDateTime { get; set; }
        
        [SQLite.Ignore]
        [XmlElement("ExpectedEndDateTime")]
        public String expectedEndDateTimeUtc 
        {
			get 
			{
				return ToUtcStr(expectedEndDateTime ); 
			}		    
			set 
			{
				expectedEndDateTime = ToLocalTime(value); 
			}
        }
        [XmlIgnore]
		public int actualSequence { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("ActualSequence")]
   		public String actualSequenceAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (actualSequence); 
	    	}
		    set 
		    { 
		       	actualSequence = FromIntXmlStr (value); 
		    }
   		}
        /// <summary>
        /// The actual start and end times leave under the CSV names ActualStartTime and
        /// ActualEndTime and under receipt keys 8 and 5.
        /// </summary>
        [XmlIgnore]
		public DateTime actualStartDateTime { get; set; }
        
        [SQLite.Ignore]
        [XmlElement("ActualStartDateTime")]
        public String actualStartDateTimeUtc 
        {
			get 
			{
				return ToUtcStr(actualStartDateTime ); 
			}		    
			set 
			{
				actualStartDateTime = ToLocalTime(value); 
			}
        }
        [XmlIgnore]
		public DateTime actualEndDateTime { get; set; }
        
        [SQLite.Ignore]
        [XmlElement("ActualEndDateTime")]
        public String actualEndDateTimeUtc 
        {
			get 
			{
				return ToUtcStr(actualEndDateTime ); 
			}		    
			set 
			{
				actualEndDateTime = ToLocalTime(value); 
			}
        }
        [XmlIgnore]
		public int scheduleEntryTypeId { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("ScheduleEntryTypeId")]
   		public String scheduleEntryTypeIdAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (scheduleEntryTypeId); 
	    	}
		    set 
		    { 
		       	scheduleEntryTypeId = FromIntXmlStr (value); 
		    }
   		}
        [XmlIgnore]
		public int contactId { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("ContactId")]
   		public String contactIdAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (contactId); 
	    	}
		    set 
		    { 
		       	contactId = FromIntXmlStr (value); 
		    }
   		}
        [XmlIgnore]
		public int customerAddressId { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("CustomerAddressId")]
   		public String customerAddressIdAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (customerAddressId); 
	    	}
		    set 
		    { 
		       	customerAddressId = FromIntXmlStr (value); 
		    }
   		}
        [XmlIgnore]
		public int numOfDeliveries { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("NumOfDeliveries")]
   		public String numOfDeliveriesAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (numOfDeliveries); 
	    	}
		    set 
		    { 
		       	numOfDeliveries = FromIntXmlStr (value); 
		    }
   		}
        [XmlIgnore]
		public int numOfPickups { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("NumOfPickups")]
   		public String numOfPickupsAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (numOfPickups); 
	    	}
		    set 
		    { 
		       	numOfPickups = FromIntXmlStr (value); 
		    }
   		}
	
		/// <summary>
		/// A string needs no conversion, so there is no twin: it is both an XML element and a table
		/// column. A null value is passed unchanged to the CSV and to the receipt under 217.
		/// </summary>
		[XmlElement("ServiceInstructions")]
		public String serviceInstructions { get; set; }
        /// <summary>
        /// A separate int next to contactId. The CSV places it after ServiceInstructions rather
        /// than beside ContactId, and the receipt uses key 59, next to 58 for contactId.
        /// </summary>
        [XmlIgnore]
		public int contactId_LUID { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("ContactId_LUID")]
   		public String contactId_LUIDAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (contactId_LUID); 
	    	}
		    set 
		    { 
		       	contactId_LUID = FromIntXmlStr (value); 
		    }
   		}
        /// <summary>
        /// transferStatus and transferDateTime reach the receipt under keys 241 and 240. This class
        /// never sets one from the other.
        /// </summary>
        [XmlIgnore]
		public int transferStatus { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("TransferStatus")]
   		public String transferStatusAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (transferStatus); 
	    	}
		    set 
		    { 
		       	transferStatus = FromIntXmlStr (value); 
		    }
   		}
        [XmlIgnore]
		public DateTime transferDateTime { get; set; }
        
        [SQLite.Ignore]
        [XmlElement("TransferDateTime")]
        public String transferDateTimeUtc 
        {
			get 
			{
				return ToUtcStr(transferDateTime ); 
			}		    
			set 
			{
				transferDateTime = ToLocalTime(value); 
			}
        }
        /// <summary>
        /// Exported under the CSV header ReasonId and under receipt key 189.
        /// </summary>
        [XmlIgnore]
		public int scheduleEntryReasonID { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("ScheduleEntryReasonID")]
   		public String scheduleEntryReasonIDAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (scheduleEntryReasonID); 
	    	}
		    set 
		    { 
		       	scheduleEntryReasonID = FromIntXmlStr (value); 
		    }
   		}
	
		/// <summary>
		/// Byte flags are serialized directly and not through a string twin, so they are both XML
		/// elements and table columns.
		/// </summary>
		[XmlElement("CancelledFl")]
		public byte cancelledFl { get; set; }
	
		[XmlElement("PrimaryRouteNumber")]
		public String primaryRouteNumber { get; set; }
        /// <summary>
        /// Latitude and longitude are whole ints on the wire and in the table, with no scaling done
        /// in this class.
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
		/// Free-form string carried without conversion. The receipt sends it under key 232.
		/// </summary>
		[XmlElement("ActivityWorkflowData")]
		public String activityWorkflowData { get; set; }
        [XmlIgnore]
		public int currentSequence { get; set; }
        
        [SQLite.Ignore]
   		[XmlElement("CurrentSequence")]
   		public String currentSequenceAsStr 
   		{
		    get 
		    { 
		    	return ToIntXmlStr (currentSequence); 
	    	}
		    set 
		    { 
		       	currentSequence = FromIntXmlStr (value); 
		    }
   		}
	
		[XmlElement("AvailForServiceFl")]
		public byte availForServiceFl { get; set; }
        /// <summary>
        /// The last DateTime column. It is also the last value appended in GetCsvData, matching
        /// GeocodeDateTime at the end of the header.
        /// </summary>
        [XmlIgnore]
		public DateTime geocodeDateTime { get; set; }
        
        [SQLite.Ignore]
        [XmlElement("GeocodeDateTime")]
        public String geocodeDateTimeUtc 
        {
			get 
			{
				return ToUtcStr(geocodeDateTime ); 
			}		    
			set 
			{
				geocodeDateTime = ToLocalTime(value); 
			}
        }
        /// <summary>
        /// guid is an alias over scheduleEntryId, so setting either one changes both; XmlIgnore
        /// stops the id from being written twice.
        /// </summary>
        [XmlIgnore]
		public int guid
		{
			get { return scheduleEntryId; }
			set { scheduleEntryId = value; }
		}
        /// <summary>
        /// Not in the XML; it only reaches the receipt under key 109.
        /// </summary>
        [XmlIgnore]
				public int lastServiceId_LUID { get; set; }

        /// <summary>
        /// Adds nothing beyond the base constructor. XmlSerializer needs a public parameterless
        /// constructor to build records while deserializing.
        /// </summary>
        public ScheduleEntryRecord()
            :base()
        {
		}

		/// <summary>
		/// Returns the server id, so a stop whose scheduleEntryId was never set returns 0 here.
		/// </summary>
		public override int GetGuid()
		{
			return scheduleEntryId;
		}

		public override String GetTableName()
		{
			return tableName;
		}

		/// <summary>
		/// Some header names differ from the property names (ExpectedStartTime, ReasonId,
		/// TaskExtData), so a column can't be found by property name; match by position instead.
		/// </summary>
		public override String GetCsvHeader()
		{
			// There are 30 names here for the 30 Append calls below. A new field needs one name
			// here and one Append at the same position; otherwise every later column is
			// mislabelled.
			return "SyncStatus," +
				"Luid," +
				"ScheduleEntryId," +
				"ScheduleId," +
				"ScheduleEntryNumber," +
				"CreatedDateTime," +
				"ExpectedSequence," +
				"ExpectedStartTime," +
				"ExpectedEndTime," +
				"ActualSequence," +
				"ActualStartTime," +
				"ActualEndTime," +
				"ScheduleEntryTypeId," +
				"ContactId," +
				"CustomerAddressId," +
				"NumOfDeliveries," +
				"NumOfPickups," +
				"ServiceInstructions," +
				"ContactId_LUID," +
				"TransferStatus," +
				"TransferDateTime," +
				"ReasonId," +
				"CancelledFl," +
				"PrimaryRouteNumber," +
				"Latitude," +
				"Longitude," +
				"TaskExtData," +
				"CurrentSequence," +
				"AvailForServiceFl," +
				"GeocodeDateTime," ;
		}

		/// <summary>
		/// Builds one row through CsvStringBuilder, handing it each value in header order. The
		/// typed properties are appended rather than the XML string twins, so the times go out as
		/// stored DateTime values.
		/// </summary>
		public override String GetCsvData()
		{
			CsvStringBuilder strBuilder = new CsvStringBuilder ();

			// The base syncStatus is turned into text by GetSyncStatusString and always fills the
			// first column, ahead of every field of this record.
			strBuilder.Append (GetSyncStatusString (syncStatus));	//syncStatus
			strBuilder.Append (luid);	//Luid
			strBuilder.Append (scheduleEntryId);	//scheduleEntryId
			strBuilder.Append (scheduleId);	//scheduleId
			strBuilder.Append (scheduleEntryNumber);	//scheduleEntryNumber
			strBuilder.Append (createdDateTime);	//createdDateTime
			strBuilder.Append (expectedSequence);	//expectedSequence
			strBuilder.Append (expectedStartDateTime);	//expectedStartDateTime
			strBuilder.Append (expectedEndDateTime);	//expectedEndDateTime
			strBuilder.Append (actualSequence);	//actualSequence
			strBuilder.Append (actualStartDateTime);	//actualStartDateTime
			strBuilder.Append (actualEndDateTime);	//actualEndDateTime
			strBuilder.Append (scheduleEntryTypeId);	//scheduleEntryTypeId
			strBuilder.Append (contactId);	//contactId
			strBuilder.Append (customerAddressId);	//customerAddressId
			strBuilder.Append (numOfDeliveries);	//numOfDeliveries
			strBuilder.Append (numOfPickups);	//numOfPickups
			// serviceInstructions and primaryRouteNumber are the string columns. Any quoting of
			// commas or handling of nulls in them is left to CsvStringBuilder.
			strBuilder.Append (serviceInstructions);	//serviceInstructions
			strBuilder.Append (contactId_LUID);	//contactId_LUID
			strBuilder.Append (transferStatus);	//transferStatus
			strBuilder.Append (transferDateTime);	//transferDateTime
			strBuilder.Append (scheduleEntryReasonID);	//scheduleEntryReasonID
			strBuilder.Append (cancelledFl);	//cancelledFl
			strBuilder.Append (primaryRouteNumber);	//primaryRouteNumber
			strBuilder.Append (latitude);	//latitude
			strBuilder.Append (longitude);	//longitude
			// This value is exported under the header TaskExtData.
			strBuilder.Append (activityWorkflowData);	//activityWorkflowData
			strBuilder.Append (currentSequence);	//currentSequence
			strBuilder.Append (availForServiceFl);	//availForServiceFl
			strBuilder.Append (geocodeDateTime);	//geocodeDateTime

			return strBuilder.ToString ();
		}

        /// <summary>
        /// primaryRouteNumber, currentSequence, availForServiceFl and geocodeDateTime are not
        /// included, and luid takes key 208, so receipt and CSV hold different field sets.
        /// </summary>
        public override Dictionary<string, object> GetJsonDictionaryForReceipt()
        {
           // Values are boxed as they are, so the DateTime entries stay DateTime objects rather
           // than the strings made by ToUtcStr. Turning them into JSON text is left to the caller.
           return new Dictionary<string, object>(){
             {"208", luid},
             {"207", scheduleEntryId},
             {"211", scheduleId},
             {"209", scheduleEntryNumber},
             {"65", createdDateTime},
             {"91", expectedSequence},
             {"94", expectedStartDateTime},
             {"87", expectedEndDateTime},
             {"7", actualSequence},
             {"8", actualStartDateTime},
             {"5", actualEndDateTime},
             {"210", scheduleEntryTypeId},
             {"58", contactId},
             {"71", customerAddressId},
             {"128", numOfDeliveries},
             {"129", numOfPickups},
             {"217", serviceInstructions},
             {"59", contactId_LUID},
             {"241", transferStatus},
             {"240", transferDateTime},
             {"189", scheduleEntryReasonID},
             {"41", cancelledFl},
             {"112", latitude},
             {"117", longitude},
             {"232", activityWorkflowData},
             {"109", lastServiceId_LUID}
             
           };
        }
    
	/// <summary>
	/// A separate value with its own storage, independent of numOfDeliveries.
	/// Having no XmlIgnore, XmlSerializer may also emit it as an element.
	/// </summary>
	public int originalStopLuid
	{
		// An auto-property with no twin and no SQLite.Ignore, so sqlite-net maps it like the other
		// typed properties. It appears in neither the CSV row nor the receipt.
		get;
		set;
	}

    }
}
