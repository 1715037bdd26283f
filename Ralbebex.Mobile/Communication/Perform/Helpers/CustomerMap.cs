/*
 * Lazily builds a static index from customer address ID to the ContactRecords in the
 * "ContactRecord" memory store, and answers customer-ID lookups from it. A miss on a map that
 * already existed rebuilds the map once and retries, so records added since the last build are
 * found. Clear drops the map so that the next lookup rebuilds it. The name and number lookups skip
 * the index and scan the store with a predicate, returning the first match.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication.Perform.Sync;
using Ralbebex.Mobile.Routing.Messages;
using System;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    public class CustomerMap
    {
        /// <summary>
        /// This is null until the first lookup and is shared by all callers. Records with address
        /// ID 0 are indexed too, under key 0.
        /// </summary>
        static Dictionary<int, List<ContactRecord>> map = null;


        /// <summary>
        /// Nulling the map makes the next GetList call rebuild it from the current store contents.
        /// </summary>
        public static void Clear()
        {
            if (map != null)
            {
                map.Clear();
                map = null;
            }
        }

        /// <summary>
        /// Gives the customerId of the first record indexed under the address, or 0 when the
        /// address is 0, unknown or has an empty list.
        /// </summary>
        public static int GetIdForAddressId(int customerAddrId)
        {
            var crs = GetList(customerAddrId);
            return crs == null || crs.Count == 0 ? 0 : crs[0].customerId;
        }

        static public List<ContactRecord> GetList(int customerAddrId)
        {
            List<ContactRecord> crList = null;
            if (customerAddrId != 0)
            {
                bool wasCreated = false;
                if (map == null)
                {
                    CreateMap();
                    wasCreated = true;
                }
                // wasCreated stops a second rebuild of a map that was just built. For address 7
                // missing from an older map, the map is rebuilt and 7 is looked up again; if it is
                // still absent, crList stays null.
                if (!map.TryGetValue(customerAddrId, out crList) && !wasCreated)
                {
                    // This address wasn't in the pre-existing map, so re-create it in case there are new addresses.
                    CreateMap();
                    map.TryGetValue(customerAddrId, out crList);
                }
            }
            return crList;
        }

        private static void CreateMap()
        {
            map = new Dictionary<int, List<ContactRecord>>();

            // Each list keeps the store's enumeration order, and that order decides which record
            // GetIdForAddressId reads first.
            foreach (var item in MemTableStore.getMemRecordStore("ContactRecord"))
            {
                var cr = item as ContactRecord;
                int custAddrId = cr.customerAddressId;
                List<ContactRecord> crList = null;
                if (!map.TryGetValue(custAddrId, out crList))
                {
                    crList = new List<ContactRecord>();
                    map.Add(custAddrId, crList);
                }
                crList.Add(cr);
            }
        }

        /// <summary>
        /// Returns null for a null predicate or when nothing matches. The scan stops at the first
        /// match.
        /// </summary>
        public static ContactRecord GetRecord(Func<ContactRecord, Boolean> predicate)
        {
            if (predicate == null) return null;

            ContactRecord cr = null;

            foreach (EMobileRecord item in MemTableStore.getMemRecordStore("ContactRecord"))
            {
                ContactRecord crTemp = item as ContactRecord;
                if (predicate(crTemp))
                {
                    cr = item as ContactRecord;
                    break;
                }
            }
            return cr;
        }

        /// <summary>
        /// Empty or null names return null before any scan. Otherwise the first record whose
        /// customerName matches case-insensitively is returned.
        /// </summary>
        public static ContactRecord GetRecordForCustomerName(string customerName)
        {
            if (string.IsNullOrEmpty(customerName)) return null;
            return GetRecord(cr => { return string.Equals(cr.customerName, customerName, StringComparison.InvariantCultureIgnoreCase); });
        }

        /// <summary>
        /// Works like the name lookup but compares customerNumber, and it also returns null for
        /// empty input.
        /// </summary>
        public static ContactRecord GetRecordForCustomerNumber(string customerNumber)
        {
            if (String.IsNullOrEmpty(customerNumber)) return null;
            return GetRecord(cr => { return string.Equals(cr.customerNumber, customerNumber, StringComparison.InvariantCultureIgnoreCase); });
        }
    }
}
