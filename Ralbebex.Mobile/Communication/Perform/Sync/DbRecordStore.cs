/*
 * Stores records of one type T in SQLite through T2020DatabaseService, behind the store interfaces
 * that sync code uses. The table name is the record class name, and every upsert checks a record's
 * runtime type against it before writing. UpsertRecords wraps the single upserts in one
 * transaction. Enumeration loads the whole table into a list that DbRecordStoreEnum walks. Index
 * access is narrow: only index 0 can be read, and deleting by index always throws.
 */
using System;
using System.ComponentModel;
using GARVEVEX.Foundation.Core.Interfaces;
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Communication.Perform.Records;
using Unity;
using Ralbebex.Mobile.Persistence.Routing.Services;

namespace Ralbebex.Mobile.Communication.Perform.Sync
{
    /// <summary>
    /// Record store that uses DB services for persistence
    /// </summary>
    public class DbRecordStore<T> : DbRecordStoreInterface, SyncStoreInterface, System.Collections.IEnumerable
        where T : EMobileRecord, new()
    {
        [Dependency]
        public IUnityContainer Container
        {
            get; set;
        }

        [Dependency]
        public ILoggerService Logger
        {
            get; set;
        }

        public string TableName { get; protected set; }

        /// <summary>
        /// Set to 0 after a read at index 0 and to -1 after any other lookup.
        /// </summary>
        protected int cursor = -1;

        /// <summary>
        /// Resolved from the container on each access instead of being cached.
        /// </summary>
        protected T2020DatabaseService DbService {
            get { return T2020DatabaseService.GetService();  }
        }

        public DbRecordStore() { 
            this.TableName = typeof(T).Name;
        }

        public void Clear() {
            this.DbService.DeleteAll<T>();
        }

        /// <summary>
        /// Returns false and logs an error in three cases: a null record, a record of another class
        /// (a subclass of T included, since its class name differs from TableName), or
        /// InsertOrReplace reporting zero rows. The sync status is stamped on the record before the
        /// write.
        /// </summary>
        public bool UpsertRecord( EMobileRecord record, short syncRecordStatus ) {
            bool success = false;

            if (record == null) {
                this.Logger.Error( "DB UpsertRecord attempted to add null record to " + this.TableName );
            } 
            else if (record.GetType().Name != this.TableName) {
                this.Logger.Error( "DB UpsertRecord record type does not match store -- "
                                   + record.GetType().Name
                                   + " vs "
                                   + this.TableName );
            } else {

                record.SetSyncStatus(syncRecordStatus );

                if (T2020DatabaseService.GetService()
                    .InsertOrReplace( (T)record) > 0) {
                    success = true;
                } else {
                    this.Logger.Error( "DB UpsertRecord failed for " + this.TableName );
                }
            }

            return success;
        }

        public bool UpsertRecords(EMobileRecordList records, short syncRecordStatus)
        {
            T2020DatabaseService service = T2020DatabaseService.GetService();
            bool allSucceeded = true;
            // Null or empty input opens no transaction and returns true.
            if (records != null && records.Count() > 0)
            {
                service.BeginTransaction();

                try
                {
                    foreach (EMobileRecord record in records)
                    {
                        // The first failure stops the loop. For example, with three records where
                        // the second fails, the third is never tried and the rollback below also
                        // undoes the first.
                        if (UpsertRecord(record, syncRecordStatus) == false)
                        {
                            allSucceeded = false;
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e, "UpsertRecords exception for table " + TableName);
                    allSucceeded = false;
                }

                if (allSucceeded)
                    service.Commit();
                else
                    service.Rollback();
            }
            return allSucceeded;
        }

        public int GetCount()
        {
            return DbService.GetRecordCount<T>();
        }

        /// <summary>
        /// Only index 0 is supported, and it returns the first row through FirstOrDefault. Any
        /// other index logs an error, resets the cursor and returns default(T).
        /// </summary>
        public EMobileRecord GetRecordByIndex(int index) {
            if (index == 0 ) {
                cursor = index;
                return (T)DbService.FirstOrDefault<T>();
            } else {
                this.Logger.Error( "DB attempted to get index " + index + " from table " + this.TableName );
                cursor = -1;
            }
            return default(T);
        }

        /// <summary>
        /// Any exception from GetObject is logged at debug level and turned into a null result.
        /// </summary>
        public EMobileRecord GetRecordByLuid(int luid) { 
            try {
                cursor = -1;
                return (EMobileRecord) T2020DatabaseService.GetService().GetObject<T>( luid.ToString() );
            } catch ( Exception ex ) {
                Logger.Debug( $"GetRecordByLuid exception<{typeof(T).Name}> for luid {luid}: " + ex.Message );
                return null;
            }
        }

        /// <summary>
        /// The guid is bound as a query parameter. Only the first matching row is returned, and no
        /// match gives null.
        /// </summary>
        public EMobileRecord GetRecordByGuid(int guid)
        {
            var query = $"SELECT * FROM {this.TableName} WHERE guid = ?";
            var result = this.DbService.Query<T>( query, guid );

            cursor = -1;

            if (result != null && result.Count > 0) {
                return (EMobileRecord)result[0];
            }
            return null;
        }

        public bool DeleteRecordByIndex(int index)
        {
            throw new InvalidOperationException("DB DeleteRecordByIndex not supported");
        }

        public bool DeleteRecordByLuid(int luid)
        {
            int count = this.DbService.Delete<T>( (uint)luid );
            bool success = count > 0;
            return success;
        }

        /// <summary>
        /// Looks up the luid and then deletes by it. The result stays true when the scalar comes
        /// back 0, and also when the lookup or the delete throws, which is only logged as a
        /// warning. It is false only when a luid was found and Delete removed nothing.
        /// </summary>
        public bool DeleteRecordByGuid(int guid)
        {
            bool success = true;

            string query = String.Format("SELECT luid FROM {0} WHERE guid = {1}", TableName, guid);

            try {
                int luid = this.DbService.ExecuteScalar<int>( query );
                if (luid != 0) {
                    success = DeleteRecordByLuid( luid );
                }
            } catch (Exception ex) {
                Logger.Warning( "DB exception deleting GUID " + guid + " from table " + TableName + ": "
                                + ex.Message );
            }

            return success;
        }

        /// <summary>
        /// The non-generic enumerator calls the generic method with the class's own T, so foreach
        /// over the store yields this table's rows.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator () {
            return GetEnumerator<T>();
        }

        /// <summary>
        /// Reads the full table into a new list at once, so rows written to the table afterwards
        /// are not seen by the returned enumerator.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator <T> ()
            where T : EMobileRecord, new()
        {
            var list = new EMobileRecordList();
            var query = $"SELECT * FROM {TableName}";
            var result = this.DbService.Query<T>( query );
            if (result != null && result.Count > 0) {
                list.AddRange( result );
            }

            return new DbRecordStoreEnum<T> ( list );
        }
    }

    public class DbRecordStoreEnum<T> : System.Collections.IEnumerator
        where T : EMobileRecord
    {
        public EMobileRecordList recList;
        private int position = -1;

        public DbRecordStoreEnum (EMobileRecordList recList) {
            this.recList = recList;
        }

        /// <summary>
        /// Position starts at -1, so the first call moves to 0. It returns false once position
        /// reaches Count; on a two-item list, the third call returns false.
        /// </summary>
        public bool MoveNext() {
            position++;
            return (position < recList.Count);
        }

        public void Reset() {
            position = -1;
        }

        object System.Collections.IEnumerator.Current {
            get {
                return Current;
            }
        }

        /// <summary>
        /// An IndexOutOfRangeException from the list is rethrown as InvalidOperationException, the
        /// usual signal for reading Current outside the sequence.
        /// </summary>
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
