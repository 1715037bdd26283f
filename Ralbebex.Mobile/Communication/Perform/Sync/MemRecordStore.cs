/*
 * Keeps the records of one table in an in-memory list and lets callers insert, replace, look up,
 * delete and enumerate them. The lookups by index, luid and guid all set a shared cursor to the
 * position they found, or to -1 when nothing matches. UpsertRecord and the delete-by-luid and
 * delete-by-guid methods then use that cursor to act on the record that was just located.
 * Enumeration goes through MemRecordStoreEnum, which walks the same list object and not a copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Ralbebex.Mobile.Communication.Perform.Helpers;
using Ralbebex.Mobile.Communication.Perform.Records;

namespace Ralbebex.Mobile.Communication.Perform.Sync {
    public class MemRecordStore : SyncStoreInterface, IEnumerable {

        public string TableName { get; private set; }
        /// <summary>
        /// Position of the record found by the last lookup, or -1 after a miss; UpsertRecord and
        /// the delete-by-id methods read it right after their own lookup.
        /// </summary>
        protected int cursor = -1;
        protected EMobileRecordList recList = new EMobileRecordList();

        public MemRecordStore(string tableName) { TableName = tableName; }

        public void Clear() { recList.Clear(); }

        /// <summary>
        /// Rejects null records and records from another table. Otherwise it replaces the record
        /// whose luid matches, or appends the record when no luid matches.
        /// </summary>
        public bool UpsertRecord(EMobileRecord record, short syncRecordStatus) {

            LoggerUtil.ConsoleLog("UpsertRecord to " + TableName);
            if (record == null) {
                LoggerUtil.ConsoleLog("ERROR: UpsertRecord attempted to add null record to " + TableName);
                return false;
            }
            if (record.GetTableName() == TableName) {
                EMobileRecord rec = GetRecordByLuid(record.GetLuid());
                if (rec == null) {
                    recList.Add(record);
                    LoggerUtil.ConsoleLog("Added record to " + TableName + " -- total: " + recList.Count.ToString());

                } else {
                    // The sync status is set only when an existing record is replaced; a newly
                    // appended record keeps whatever status it already had.
                    record.SetSyncStatus(syncRecordStatus);
                    record.SetLuid(rec.GetLuid());
                    // Depends on the GetRecordByLuid call above having left cursor on the matching
                    // entry; any other lookup between the two calls would move the cursor.
                    recList[cursor] = record;
                }
                return true;
            }
            LoggerUtil.ConsoleLog("ERROR: UpsertRecord table name does not match store -- " + record.GetTableName() + " vs " + TableName);
            return false;

        }

        /// <summary>
        /// Returns false for a null or empty list and true only when every record is accepted.
        /// </summary>
        public bool UpsertRecords(EMobileRecordList records, short syncRecordStatus) {

            bool ok = false;
            if (records != null && records.Count() > 0) { 

                ok = true;
                // When the store is empty, all table names are checked before anything is added,
                // so a single mismatch adds none of the records. In this path records are not
                // checked for duplicate luids.
                if (recList.Count() == 0) {
                    // not yet initialized, just add records directly.
                    foreach(EMobileRecord rec in records) { 
                        if (rec.GetTableName() != TableName) {
                            ok = false;
                            LoggerUtil.ConsoleLog("ERROR: UpsertRecords table name does not match store -- " + rec.GetTableName() + " vs " + TableName);
                            break;
                        }
                    }
                    if (ok) { 
                        LoggerUtil.ConsoleLog("Add " + records.Count.ToString() + " records to " + TableName + " store");
                        recList.AddRange(records);
                    }
                } else { 
                    // Upserts one record at a time and stops at the first failure. Earlier records
                    // stay applied, so with records A, B(wrong table), C, only A is stored.
                    foreach (EMobileRecord rec in records) { 
                        if (!UpsertRecord(rec, syncRecordStatus)) { 
                            ok = false;
                            break;
                        }
                    }
                } 
            }

            return ok;

        }

        public int GetCount() { return recList.Count; }

        /// <summary>
        /// A valid index also moves cursor to that index; an out-of-range index resets cursor to -1
        /// and returns null.
        /// </summary>
        public EMobileRecord GetRecordByIndex(int index) {

            if (index >= 0 && index < recList.Count) {
                cursor = index;
                return recList[cursor];
            }
            cursor = -1;
            return null; 
        }

        public EMobileRecord GetRecordByLuid(int luid) {

            for (int i = 0; i < recList.Count(); ++i ) { 
                EMobileRecord record = recList[i];
                if (record.GetLuid() == luid) {
                    cursor = i;
                    return record;
                }
            }
            cursor = -1;
            return null;
        }

        public EMobileRecord GetRecordByGuid(int guid) {

            for (int i = 0; i < recList.Count(); ++i) { 
                EMobileRecord record = recList[i];
                if (record.GetGuid() == guid) {
                    cursor = i;
                    return record;
                }
            }
            cursor = -1;
            return null;
        }

        public bool DeleteRecordByIndex(int index) {

            if (index >= 0 && index < recList.Count) {
                recList.RemoveAt(index);
                cursor = index;
                if (cursor > recList.Count) {
                    cursor--;
                } 
                return true;
            }
            return false;
        }

        /// <summary>
        /// When no record has this luid, the || short-circuits and the method returns true without
        /// deleting anything.
        /// </summary>
        public bool DeleteRecordByLuid(int luid) {

            EMobileRecord rec = GetRecordByLuid(luid);
            return rec == null || DeleteRecordByIndex(cursor);
        }

        public bool DeleteRecordByGuid(int guid) { 

            EMobileRecord rec = GetRecordByGuid(guid);
            return rec == null || DeleteRecordByIndex(cursor);
        }


        IEnumerator IEnumerable.GetEnumerator() { 
            return GetEnumerator();
        }

        public IEnumerator GetEnumerator() { 
            // The enumerator reads recList directly, so adding or removing records while
            // enumerating changes what it sees.
            return new MemRecordStoreEnum(recList);
        }
    } // public class MemRecordStore : SyncStoreInterface, IEnumerable {


    /// <summary>
    /// Forward-only enumerator over an EMobileRecordList. It starts before the first element, so
    /// Current is valid only after MoveNext has returned true.
    /// </summary>
    public class MemRecordStoreEnum : IEnumerator {

        public EMobileRecordList recList;

        private int position = -1;

        public MemRecordStoreEnum(EMobileRecordList recList) { 
            this.recList = recList;
        }

        public bool MoveNext() { 
            // Always moves forward, even past the end; Reset is the only way to go back to -1.
            position = position + 1;
            return (position < recList.Count);
        }
        public void Reset() { 
            position = -1;
        }

        object IEnumerator.Current { get { return Current; } }

        public EMobileRecord Current {
            get { 
                try { 
                    return recList[position];
                } catch (IndexOutOfRangeException) {
                    throw new InvalidOperationException();
                }
            }
        }

    }

}
