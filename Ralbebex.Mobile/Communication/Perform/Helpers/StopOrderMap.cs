using System.Collections.Generic;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
	/// <summary>
	/// Maps orders with stops.  Lazy loads the mapping when first asked for a list of orders 
	/// </summary>
	public class StopOrderMap
	{
		Dictionary<int, List<OrderRecord>> map;

		/// <summary>
		/// Retrieves a list of orders based on a given stopId
		/// </summary>
		/// <param name="stopId"></param>
		/// <returns></returns>
		public List<OrderRecord> GetList(int stopId)
		{
			//if this is the first time accessing the map, create it
			if (map == null)
			{
				// The map is built once from the store as it is at first call; orders added to the
				// store later are not seen by this instance.
				CreateMap();
			}

			List<OrderRecord> orderList = null;
			map.TryGetValue(stopId, out orderList);
			// Null, not an empty list, when the stop has no orders; callers must check for it.
			return orderList;
		}

		private void CreateMap()
		{
			map = new Dictionary<int, List<OrderRecord>>();

			foreach (EMobileRecord baseRecord in MemTableStore.getMemRecordStore("OrderRecord"))
			{
				// Each store entry is cast to OrderRecord; an entry of another type gives null and
				// the next line throws.
				OrderRecord record = baseRecord as OrderRecord;
				List<OrderRecord> orderList = null;
				// Orders are grouped by scheduleEntryId, which is the key GetList takes as stopId.
				if (!map.TryGetValue(record.scheduleEntryId, out orderList))
				{
					orderList = new List<OrderRecord>();
					map.Add(record.scheduleEntryId, orderList);
				}

				orderList.Add(record);
			}

		}
	}
}
