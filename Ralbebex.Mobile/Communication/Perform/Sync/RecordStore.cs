/*
 * Gives typed access to an untyped SyncStoreInterface, so callers work with T instead of
 * EMobileRecord. Every call goes to the wrapped store, and results are cast to T; null stays null,
 * and a stored record of another type would throw on the cast. RecordStoreEnum wraps the store's
 * enumerator in the same way, so foreach over a RecordStore<T> yields T directly.
 */
using System.Collections;
using System.Collections.Generic;

using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Communication.Perform.Helpers;

using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Communication.Perform.Sync {
    public class RecordStore<T> : IEnumerable where T : EMobileRecord {
        

        SyncStoreInterface syncStore;

        public RecordStore(SyncStoreInterface syncStore) { 
            this.syncStore = syncStore;
        }

        public bool UpsertRecord(T record, short syncRecordStatus = EDBRecordStatus.EndEdit) {
            return syncStore.UpsertRecord(record, syncRecordStatus);
        }

        public bool UpsertRecords(List<T> records, short syncRecordStatus = EDBRecordStatus.EndEdit) {

            // The store takes an EMobileRecordList, so the typed list is copied into a new
            // base-typed list first.
            EMobileRecordList baseRecords = new EMobileRecordList();
            baseRecords.AddRange(records);
            return syncStore.UpsertRecords(baseRecords, syncRecordStatus);
        }

        public int GetCount() { return syncStore.GetCount(); }

        public T GetRecordByIndex(int index) { 
            return (T) syncStore.GetRecordByIndex(index);
        }
        public T GetRecordByLuid(int luid) { 
            return (T) syncStore.GetRecordByLuid(luid);
        }
        public T GetRecordByGuid(int guid) { 
            return (T) syncStore.GetRecordByGuid(guid);
        }
        /// <summary>
        /// Tries the id first as a key in the guid-to-luid map, then as a numeric guid. A mapped
        /// luid of 0, or a parsed guid of 0, means "not found" at that step. When both steps give
        /// 0, the method returns null.
        /// </summary>
        public T GetRecordByGuidOrLuid(string id) { 
            int luid = GuidToLuidMap.GetLuidForGuid(typeof(T), id);
            if (luid != 0) { 
                return GetRecordByLuid(luid);
            }
            int guid = id.ToInt();
            if (guid != 0) {
                return GetRecordByGuid(guid);
            }
            return null;
        }

        public bool DeleteRecordByIndex(int index) { 
            return syncStore.DeleteRecordByIndex(index);
        }

        public bool DeleteRecordByLuid(int luid) { 
            return syncStore.DeleteRecordByLuid(luid);
        }
        public bool DeleteRecordByGuid(int guid) { 
            return syncStore.DeleteRecordByGuid(guid);
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return syncStore.GetEnumerator();
        }

        /// <summary>
        /// This public typed overload is what foreach picks, so loop variables get T without an
        /// explicit cast.
        /// </summary>
        public RecordStoreEnum<T> GetEnumerator() { 
            return new RecordStoreEnum<T>(syncStore.GetEnumerator());
        }
    }


    public class RecordStoreEnum<T> : IEnumerator where T: EMobileRecord { 

        public IEnumerator enumerator;

        public RecordStoreEnum(IEnumerator enumerator) { 
            this.enumerator = enumerator;
        }

        public bool MoveNext() { 
            return enumerator.MoveNext();
        }
        public void Reset() { 
            enumerator.Reset();
        }
        object IEnumerator.Current
        {
            get { return enumerator.Current; }
        }

        public T Current
        {
            get { return (T)enumerator.Current; }
        }

    }
}
