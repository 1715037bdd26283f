using System.Collections.Generic;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication.Perform.Sync;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
	/// <summary>
	/// Maps WorkflowItems with orders or items.  Lazy loads the mapping when first asked for a list of WI
	/// </summary>
	public class WorkflowItemsMap
	{
		Dictionary<int, List<WorkflowItemExpectedRecord>> mapItemLevel;
		Dictionary<int, List<WorkflowItemExpectedRecord>> mapOrderLevel;
		Dictionary<string, WorkflowItemExpectedRecord> mapItemBarcodeLevel;
		Dictionary<string, WorkflowItemExpectedRecord> mapOrderBarcodeLevel;

		/// <summary>
		/// pcsMap and actRecords are not used by the code shown.
		/// </summary>
		Dictionary<uint, int> pcsMap = new Dictionary<uint, int>();
		/// <summary>
		/// The store is fetched when the map object is created, while the maps themselves are
		/// filled on first lookup.
		/// </summary>
		SyncStoreInterface recordStore = MemTableStore.getMemRecordStore("WorkflowItemExpectedRecord");
		List<WorkflowItemActualRecord> actRecords = new List<WorkflowItemActualRecord>();

		/// <summary>
		/// Retrieves a list of WI based on a linkable entity type and id
		/// </summary>
		/// <param name="entityId"></param>
		/// <param name="isItem"></param>
		/// <returns></returns>
		public List<WorkflowItemExpectedRecord> GetListForEntity(int entityId, bool isItem =false)
		{
			if (!isItem)
				return GetListForOrder(entityId);
			else
				return GetListForItem(entityId);
		}


		private List<WorkflowItemExpectedRecord> GetListForItem(int itemId)
		{
			//if this is the first time accessing the map, create it
			if (mapItemLevel == null || mapOrderLevel == null)
			{
				CreateMaps();
			}

			List<WorkflowItemExpectedRecord> list = null;
			// Null when the item has no workflow items.
			mapItemLevel.TryGetValue(itemId, out list);
			return list;
		}

		private List<WorkflowItemExpectedRecord> GetListForOrder(int orderId)
		{
			//if this is the first time accessing the map, create it
			if (mapItemLevel == null || mapOrderLevel == null)
			{
				CreateMaps();
			}

			List<WorkflowItemExpectedRecord> list = null;
			mapOrderLevel.TryGetValue(orderId, out list);
			return list;
		}

		public WorkflowItemExpectedRecord GetByBarcode(string barcode, bool isItem = false)
		{
			if (mapItemBarcodeLevel == null || mapOrderBarcodeLevel == null)
			{
				CreateMaps();
			}

			WorkflowItemExpectedRecord record = null;
			if (isItem)
			{
				mapItemBarcodeLevel.TryGetValue(barcode, out record);
			}
			else
			{
				mapOrderBarcodeLevel.TryGetValue(barcode, out record);
			}
			return record;
		}

		private void CreateMaps()
		{
			mapItemLevel = new Dictionary<int, List<WorkflowItemExpectedRecord>>();
			mapOrderLevel = new Dictionary<int, List<WorkflowItemExpectedRecord>>();
			mapItemBarcodeLevel = new Dictionary<string, WorkflowItemExpectedRecord>();
			mapOrderBarcodeLevel = new Dictionary<string, WorkflowItemExpectedRecord>();

			// Every entry is cast to WorkflowItemExpectedRecord; another record type gives null
			// and throws below.
			foreach (object rec in recordStore)
			{
				WorkflowItemExpectedRecord record = rec as WorkflowItemExpectedRecord;
				// A nonzero orderItemId makes the record item-level, keyed by item; otherwise it
				// is order-level, keyed by orderId.
				bool isItem = record.orderItemId != 0;
				var map = isItem ? mapItemLevel : mapOrderLevel;
				var barcodeMap = isItem ? mapItemBarcodeLevel : mapOrderBarcodeLevel;
				int c_id = isItem ? record.orderItemId : record.orderId;

				List<WorkflowItemExpectedRecord> list;
				if (!map.TryGetValue(c_id, out list))
				{
					list = new List<WorkflowItemExpectedRecord>();
					map.Add(c_id, list);
				}

				list.Add(record);
				// A duplicate barcode keeps the first record, and the exception it raises is
				// swallowed. A null barcode is skipped the same way.
				try
				{
					barcodeMap.Add(record.workflowItemNumber, record);
				}
				catch { }
			}
		}
	}
}
