using System;
using System.Collections.Concurrent;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Persistence.Routing.Services;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using SQLite;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
	/// <summary>
	/// Maps server GUIDs to local integer ids, keyed as type prefix plus GUID, and persists each
	/// pair.
	/// </summary>
	public class GuidToLuidMap
	{
		static ConcurrentDictionary<string, int> map;

		static ConcurrentDictionary<Type, string> typePrefixMap;

		const string SEPARATOR = "|";

		static bool loaded = false;

		static ILoggerService Logger { get; } = new T2020LoggerProxy("GuidToLuidMap");

		static T2020DatabaseService DbService => T2020DatabaseService.GetService();

		static GuidToLuidMap()
		{
			map = new ConcurrentDictionary<string, int>();
			typePrefixMap = new ConcurrentDictionary<Type, string>();

			// init the type-prefix lookup table
			AddToPrefixMap(typeof(OrderItemRecord), "ITM");
			AddToPrefixMap(typeof(OrderRecord), "ORD");
			AddToPrefixMap(typeof(ScheduleEntryRecord), "SCE");
			AddToPrefixMap(typeof(ContactRecord), "CON");
			AddToPrefixMap(typeof(MessageRecord), "MSG");
			AddToPrefixMap(typeof(WorkflowItemExpectedRecord), "WIE");
		}

		/// <summary>
		/// Registers the key prefix for a type. Without an explicit prefix the type name is used with "Record" removed.
		/// The prefix is put in front of the GUID so that keys of different types do not collide.
		/// Ex: 
		/// AddToPrefixMap(typeof(OrderFacilityTypeRecord)) -> "OrderFacilityType|"
		/// </summary>
		static string AddToPrefixMap(Type type, string prefix = null)
		{
			if (prefix == null)
				prefix = type.Name.Replace("Record", "");

			// The separator ends the prefix, so a WIE key reads "WIE|" followed by the GUID.
			typePrefixMap[type] = prefix + SEPARATOR; // terminate the prefix
			return typePrefixMap[type];
		}

		static string BuildKey(Type type, string guid, bool addPrefixIfMissing)
		{
			string prefix = null;

			// Unregistered types get null here unless addPrefixIfMissing is set, and that is only
			// done when adding.
			if (typePrefixMap.TryGetValue(type, out prefix))
			{
				return prefix + guid;
			}
			else if(addPrefixIfMissing)
			{
				prefix = AddToPrefixMap(type);
				Logger.Warning("Adding prefix for type " + type.Name);
				return prefix + guid;
			}

			return null;
		}

		/// <summary>
		/// Load the pk-map from the database.
		/// When a new pair is added, it is loaded into memory and persisted to the database.
		/// </summary>
		static void LoadMap()
		{
			// The loaded flag is not locked, so concurrent first calls may both read the table;
			// AddOrUpdate keeps that harmless.
			if (!loaded)
			{
				DbService.SelectAll<GuildToLuidMapPair>()
				         ?.ForEach((v) => 
				                   {
					                   map.AddOrUpdate(v.Guid, v.Luid, 
					                  (guid, luid) => luid); // keep the stored luid for an existing key
				                   });
				loaded = true;
			}
		}

		/// <summary>
		/// Determine if a LUID exists for the given GUID.  Type and GUID are required to determine the key.
		/// If no record is found, returns 0 (assumes first id is always 1).
		/// </summary>
		public static int GetLuidForGuid(Type type, string guid)
		{
			LoadMap();

			// Can assume the prefix is added to the map because it is the only way to add items
			var addPrefix = false;
			var key = BuildKey(type, guid, addPrefix);
		
			if(key != null && map.TryGetValue(key, out int value))
			{
				Logger.Debug($"Found GUID: {key}  LUID: {value}");
				return value;
			}

			Logger.Debug("Not found - GUID: " + key);
			return 0;
		}

		/// <summary>
		/// Add a new guid to luid pair into the map, save to the database
		/// </summary>
		public static void AddToMap(Type type, string guid, int luid)
		{
			LoadMap();

			var key = BuildKey(type, guid, true);
			// An existing key is overwritten with a warning; the database row is replaced either
			// way.
			if (map.ContainsKey(key))
			{
				if (map[key] != luid)
				{
					Logger.Warning($"Changing LUID '{luid}' for GUID '{key}'");
					map[key] = luid;
				}
			}
			else
			{
				map.TryAdd(key, luid);
			}

			Logger.Debug($"Added GUID: {key}  LUID: {luid}");
			DbService.InsertOrReplace(new GuildToLuidMapPair() { Guid = key, Luid = luid });
		}

		/// <summary>
		/// Generate a luid, add it to the map, and associate it with the given record
		/// </summary>
		public static void GenerateLuid(EMobileRecord recObj, string guid)
		{
			// The LUID is stored in the map before being set on the record, so the record and its
			// lookup agree.
			var luid = LuidGenerator.Next;
            AddToMap(recObj.GetType(), guid, luid);
			recObj.SetLuid(luid);
		}

		/// <summary>
		/// Only the database table is cleared; the in-memory map keeps its pairs until the process
		/// restarts.
		/// </summary>
		public static void Clear()
		{
			Logger.Debug("Clear");
			DbService.DeleteAll<GuildToLuidMapPair>();
		}
	}

	public class GuildToLuidMapPair
	{
		[PrimaryKey]
		public string Guid { get; set; }
		public int Luid { get; set; }
	}
}
