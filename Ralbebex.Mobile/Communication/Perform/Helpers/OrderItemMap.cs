using System.Collections.Generic;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Core;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication.Perform.Sync;
using GARVEVEX.Foundation.Core.UnityExt;
using System;
using System.Text;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    /// <summary>
    /// Map order item ID to order record ID
    /// </summary>
    public class OrderItemMap
    {
        /// <summary>
        /// Built together on the first lookup from the in-memory OrderItemRecord store and never
        /// rebuilt, so records added later are not seen by this instance.
        /// </summary>
        private Dictionary<int, List<OrderItemRecord>> orderIdToItemsMap = null;
        private Dictionary<int, int> orderItemIdToOrderIdMap = null;

        /// <summary>
        /// Return list of order items for the given order record ID
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public List<OrderItemRecord> GetList(int orderId)
        {
            if (orderIdToItemsMap == null) { CreateMaps(); }

            List<OrderItemRecord> oiList = null;
            // Returns null, not an empty list, when the order has no items.
            orderIdToItemsMap.TryGetValue(orderId, out oiList);

            return oiList;
        }

        /// <summary>
        /// Find and return order record ID for the given order item ID
        /// </summary>
        /// <param name="orderItemId"></param>
        /// <returns></returns>
        public int GetOrderIdForItem(int orderItemId)
        {
            if (orderItemIdToOrderIdMap == null) { CreateMaps(); }

            int orderId = 0;
            // Zero is returned for an unknown item ID, so callers cannot tell it apart from an
            // item whose order ID is zero.
            if (!orderItemIdToOrderIdMap.TryGetValue(orderItemId, out orderId))
            {
                return 0;
            }
            else
            {
                return orderId;
            }
        }

        private void CreateMaps()
        {
            orderIdToItemsMap = new Dictionary<int, List<OrderItemRecord>>();
            orderItemIdToOrderIdMap = new Dictionary<int, int>();
            HashSet<int> duplicateIds = new HashSet<int>();
            var recStore = MemTableStore.getMemRecordStore("OrderItemRecord");
            // Each record is cast with "as"; a record that is not an OrderItemRecord would give
            // null and fail on the next line.
            foreach (EMobileRecord record in recStore)
            {
                //  cast record to order record
                OrderItemRecord oi = record as OrderItemRecord;

                //  get or set list of items for this order
                List<OrderItemRecord> oiList = null;
                if (!orderIdToItemsMap.TryGetValue(oi.orderId, out oiList))
                {
                    oiList = new List<OrderItemRecord>();
                    orderIdToItemsMap.Add(oi.orderId, oiList);
                }

                //  add order item to list of order items for order
                oiList.Add(oi);

                //  add order item ID to record order
                if (!orderItemIdToOrderIdMap.ContainsKey(oi.orderItemId))
                {
                    orderItemIdToOrderIdMap.Add(oi.orderItemId, oi.orderId);
                }
                else
                {
                    duplicateIds.Add(oi.orderItemId);
                }
            }

            //  Produce warning of existing duplicates
            if (duplicateIds.Count > 0)
            {
                // Logging runs only after the whole store is read, so every duplicate ID is known
                // when the rows are flagged.
                LogOrderItemDuplicateInfo(duplicateIds, recStore);
            }
        }

        private void LogOrderItemDuplicateInfo(HashSet<int> duplicateIds, SyncStoreInterface recordStore)
        {
            T2020LoggerProxy logger = new T2020LoggerProxy();

            try
            {
                StringBuilder details = new StringBuilder();
                bool header = true;

                // Dumps every record in the store, not just the duplicates, with a YES or --
                // column marking the duplicated IDs.
                foreach (EMobileRecord record in recordStore)
                {
                    OrderItemRecord oi = record as OrderItemRecord;

                    if (header)
                    {
                        details.Append("Duplicate,");
                        details.Append(oi.GetCsvHeader());
                        details.Append("\n");
                        header = false;
                    }

                    details.Append(duplicateIds.Contains(oi.orderItemId) ? "YES," : "--,");

                    // Newlines inside the CSV data are flattened so each record stays on one log
                    // line.
                    details.Append(oi.GetCsvData()?.Replace("\n", " "));
                    details.Append("\n");
                }

                //  Put warning info into mobile log.
                logger.Warning("detected duplicate order item IDs.\n" + details.ToString());
            }
            catch (Exception e)
            {
                // A failure while building the dump is logged, not thrown, so map creation still
                // completes.
                logger?.Error(e, "exception logging duplicate");
            }
        }
    }
}
