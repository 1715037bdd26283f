using System.Collections;
using System.Collections.Generic;
using Ralbebex.Mobile.Communication.Perform.Records;
    
namespace Ralbebex.Mobile.Communication.Perform.Sync
{
    public interface SyncStoreInterface : IEnumerable
    {
        /// <summary>
        /// A record store that can be enumerated record by record, addressed by index, LUID or
        /// GUID.
        /// </summary>
        string TableName { get; }

        void Clear();
        /// <summary>
        /// Call to upsert a single record to our store.  Old records are upserted.
        /// </summary>
        /// <param name="record"></param>
        /// <param name="syncRecordStatus"></param>
        /// <returns></returns>
        bool UpsertRecord(EMobileRecord record, short syncRecordStatus);

        /// <summary>
        /// Call to upsert a list of records.  Old records are updated.
        /// </summary>
        /// <param name="records"></param>
        /// <param name="syncRecordStatus"></param>
        /// <returns></returns>
        bool UpsertRecords(EMobileRecordList records, short syncRecordStatus);

        /// <summary>
        /// Gets the count of existing records
        /// </summary>
        /// <returns></returns>
        int GetCount();
        /// <summary>
        /// Retrieves a record by its index in our store
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        EMobileRecord GetRecordByIndex(int index);
        /// <summary>
        /// Retrieves a record by LUID
        /// </summary>
        /// <param name="luid"></param>
        /// <returns></returns>
        EMobileRecord GetRecordByLuid(int luid);
        /// <summary>
        /// Retrieves a record by GUID
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        EMobileRecord GetRecordByGuid(int guid);

        /// <summary>
        /// Removes record from store by index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        bool DeleteRecordByIndex(int index);
        /// <summary>
        /// Removes record from store by LUID
        /// </summary>
        /// <param name="luid"></param>
        /// <returns></returns>
        bool DeleteRecordByLuid(int luid);
        /// <summary>
        /// Removes record from store by GUID
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        bool DeleteRecordByGuid(int guid);
    }
}
