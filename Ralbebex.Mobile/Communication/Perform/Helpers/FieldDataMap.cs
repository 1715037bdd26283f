/*
 * Keeps, per owner id, a serialized string of mobile form field values in one static
 * MobileFormDataMap that is mirrored into the MobileFormData table. The map is loaded lazily from
 * the table before reads and list updates. Incoming field data first has its workflow-item lists
 * turned into expected and actual workflow item records and stripped out. The remaining fields are
 * then appended to each owner's builder, and the owners touched are written back row by row.
 * RemoveMFData and Clear drop data from both memory and the table, while ConvertToTaskExtData
 * builds the same text format without touching the map.
 */
using Ralbebex.Mobile.Communication.Perform.Models;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication.Perform.Sync;
using Ralbebex.Mobile.Persistence.Routing.Services;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.Model.Enums;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.UnityExt;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Unity;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
	public class FieldDataMap
	{
		/// <summary>
		/// Guards only the null check and first load in InitFieldDataMap.
		/// </summary>
		private static readonly object mapLock = new object();

		private static MobileFormDataMap map = null; //static to have it available for JobListenerService, FieldDataListenerService...

		public static void RemoveMFData(string ownerId)
		{
			// If the map was never loaded there is nothing in memory to remove, but the matching
			// table rows are still deleted. The query reads every row and filters in memory.
			map?.RemoveBuilder(ownerId);
			(from m in DbService.SelectAll<MobileFormData>()
			 where m.Key == ownerId
			 select m).ToList()?.ForEach(mf =>
			 {
				 DbService.Delete(mf);
			 });
		}

		private static void InitFieldDataMap()
		{
			lock (mapLock)
			{
				// Once assigned, the map is never reloaded. If the database read throws, the map
				// keeps whatever rows were added before the failure, and there is no retry.
				if (map == null)
				{
					//load the map if exists
					map = new MobileFormDataMap();
					try
					{
						var dbData = DbService.Query<MobileFormData>("SELECT * FROM MobileFormData");
						foreach (var mfd in dbData)
						{
							// Stored text becomes the starting content of each owner's builder, so
							// later appends continue the same comma-separated string.
							map.Add(mfd.Key, new StringBuilder(mfd.Value));
						}
					}
					catch (SQLiteException e)
					{
						Logger.Error(e, "MobileFormData not loaded from DB");
					}
					catch (Exception e)
					{
						Logger.Error(e, "MobileFormData not loaded from DB");
					}
				}
			}
		}

		public static void Clear()
		{
			map?.Clear();
			// The table is emptied even when the map was never loaded.
			DbService.DeleteAll<MobileFormData>();
		}

		/// <summary>
		/// Repeatable fields whose first field id resolves to a form list with UseWorkflowItems
		/// become workflow item records and are removed from the element, so map.Update later does
		/// not serialize them. The caller ignores the returned map.
		/// </summary>
		private static WorkflowItemsMap ExtractWorkflowItems(List<MessageFieldDatasElement> fieldData)
		{
			var mfBuilder = new MobileFormsBuilder(Resolver.Resolve<IUnityContainer>());
			WorkflowItemsMap wfiMap = new WorkflowItemsMap();
			OrderItemMap oiMap = new OrderItemMap();
			var expWIStore = MemTableStore.getRecordStore<WorkflowItemExpectedRecord>();
			var actWIStore = MemTableStore.getRecordStore<WorkflowItemActualRecord>();
			fieldData.ForEach(fd =>
			{
				var rFieldsToBeRemoved = new List<MessageRepeatableFieldElement>();
				fd.RFields?.ForEach(rField =>
				{
					// First() throws on an empty Fields list. Nothing here catches it, so the
					// exception leaves Update before the map changes.
					var mfField = mfBuilder.GetListById(rField.Fields.First().FId, fd.FormId);
					if (mfField == null || !mfField.UseWorkflowItems)
					{
						return;
					}

					// Set the flag for the level based on checking the wave item, which in turn is checking EJob
					// Job level workflow items are marked with a flag, so we need to check with that flag.
					bool IsWorkflowItemExpected(string listId, int itemId)
					{
						var exp = wfiMap.GetListForEntity(itemId, true);
						if (exp is null)
						{
							return false;
						}

						return exp.Any(vi => vi.mobileFormTagName == listId);
					}

					// jobLevel is true when the entity parsed from OwnerId has no expected item
					// tagged with this list; its negation picks the barcode lookup mode below.
					bool jobLevel = !IsWorkflowItemExpected(mfField.Key, IntUtil.Parse(fd.OwnerId));

					rFieldsToBeRemoved.Add(rField);
					rField.Fields.ForEach(field =>
					{
						// The value is read as "number;qty". For example, "ABC123;3" gives number
						// ABC123 and quantity 3, while "ABC123" alone gives quantity 1.
						var output = field.Value.Split(';');
						var wfiNumber = output[0];
                        WorkflowItemExpectedRecord wfiExp = null;
                        // int.Parse throws on a non-numeric OwnerId.
                        var itemId = int.Parse(fd.OwnerId);
                        var ordId = oiMap.GetOrderIdForItem(itemId);
						// When no expected record matches the barcode, one is created with
						// expected quantity 0. It gets a LUID keyed "orderId-itemId-number" and is
						// stored, so the actual record always has an expected record to reference.
						if ((wfiExp = wfiMap.GetByBarcode(wfiNumber, !jobLevel)) == null)
						{
							wfiExp = new WorkflowItemExpectedRecord()
							{
								expectedQuantity = 0,
							    orderId = ordId,
							    orderItemId = itemId,
                                mobileFormTagName = mfField.Key,
								workflowItemNumber = wfiNumber
							};
						    GuidToLuidMap.GenerateLuid(wfiExp, $"{ordId}-{itemId}-{wfiNumber}");
						    expWIStore.UpsertRecord(wfiExp, 2);//to obj store
						}

						// Only exactly two parts yield a parsed quantity. "A;2;x" has three parts,
						// so it falls back to 1.
						var qty = (output.Count() == 2) ? output[1].ToInt(1) : 1;

						var wfiAct = new WorkflowItemActualRecord
						{
							actualQuantity = qty,
							workflowItemExpectedId = wfiExp.workflowItemExpectedId,
							workflowItemExpected_LUID = wfiExp.GetLuid(),
							serviceDateTime = System.DateTime.Now,
							serviceReceipt_LUID = itemId
						};

						// Then add the actual quantity to the collection
						actWIStore.UpsertRecord(wfiAct, 2);
					});//workflow items: fields in multiFields
				});//multiFields
				// Done after the loop, because removing items inside ForEach would change the list
				// being enumerated.
				fd.RFields = fd.RFields?.Except(rFieldsToBeRemoved).ToList();
			});

			return wfiMap;
		}

		/// <summary>
		/// A null or empty owner, field or value is dropped silently. This overload neither loads
		/// the static map nor persists anything.
		/// </summary>
		public static void Update(MobileFormDataMap map, string ownerId, string fieldId, string value)
		{
			if (string.IsNullOrEmpty(ownerId) || string.IsNullOrEmpty(fieldId) || string.IsNullOrEmpty(value))
				return;

			MobileFormDataMap.AppendMfData(map.GetBuilder(ownerId, true), fieldId, value);
		}

		public static void Update(string ownerId, string fieldId, string value)
		{
			InitFieldDataMap();
			// The value stays only in memory until a later list Update rewrites this owner's row.
			Update(map, ownerId, fieldId, value);
		}

		public static void Update(List<MessageFieldDatasElement> fieldData)
		{
			if (fieldData == null || fieldData.Count <= 0)
				return;

			InitFieldDataMap();
			// Must run before map.Update, because it strips the workflow-item lists out of
			// fieldData.
			ExtractWorkflowItems(fieldData);
			HashSet<string> updatedOwners = new HashSet<string>();
			// Each OwnerId is collected once in the set, so only those owners' rows are rewritten
			// below.
			map.Update(fieldData, updatedOwners);

			try
			{
				var db = DbService;
				foreach (var ownerId in updatedOwners)
				{
					MobileFormData mfData = new MobileFormData
					{
						Key = ownerId,
						Value = map.GetBuilder(ownerId, false).ToString()
					};

					// The whole builder text replaces the row for that owner. If a write fails,
					// the remaining owners are skipped, but memory keeps the update.
					db.InsertOrReplace(mfData);
				}
			}
			catch (SQLiteException e)
			{
				Logger.Error(e, "MobileFormData not saved to DB");
			}
			catch (Exception e)
			{
				Logger.Error(e, "MobileFormData not saved to DB");
			}
		}

		public static string GetMobileFormData(string ownerId)
		{
			InitFieldDataMap();
			return map.GetMobileFormData(ownerId);
		}

		public static string ConvertToTaskExtData(List<MessageFieldDatasElement> fieldData, RouteLevel? routeLevel = null)
		{
			// Stays null for null or empty input, and also when filtering or ignored fields leave
			// nothing appended.
			string taskExtData = null;
			if (fieldData != null && fieldData.Count > 0)
			{
				var sb = new StringBuilder();
				foreach (var element in fieldData)
				{
					// With a routeLevel given, elements of any other level are skipped.
					if (routeLevel != null && element.RouteLevel != routeLevel.Value)
					{
						continue;
					}

					MobileFormDataMap.ProcessFDElement(element, (FId, FValue) =>
					{
						MobileFormDataMap.AppendMfData(sb, FId, FValue);
					});
				}

			    if (sb.Length > 0)
			    {
			        taskExtData = sb.ToString();
			    }
			}
			return taskExtData;
		}


		private static T2020DatabaseService DbService => T2020DatabaseService.GetService();

		private static ILoggerService Logger => new T2020LoggerProxy();
	}
}
