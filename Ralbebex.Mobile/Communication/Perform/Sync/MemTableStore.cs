/*
 * Caches one sync store per table name in a static map shared by every caller. The first request
 * for a table asks the database service for that table's record type. If it knows the type, a
 * DbRecordStore of that type is created by reflection and filled in by the Unity container; if
 * not, an in-memory MemRecordStore is used. getRecordStore wraps the cached store in a typed
 * RecordStore, so every wrapper for a table shares the same data.
 */
using System;
using System.Collections.Generic;


using Unity;

using GARVEVEX.Foundation.Core.UnityExt;

using Ralbebex.Mobile.Communication.Perform.Helpers;
using Ralbebex.Mobile.Communication.Perform.Records;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Persistence.Routing.Services;



namespace Ralbebex.Mobile.Communication.Perform.Sync {
    public class MemTableStore {

        protected class StoreMap : Dictionary<string, SyncStoreInterface> {

        }
        protected static StoreMap storeMap = new StoreMap();

        public static SyncStoreInterface getMemRecordStore(string tableName) { 

            SyncStoreInterface syncStore;

            // A store is built only on a cache miss; later calls for the same name return the same
            // instance.
            if (!storeMap.TryGetValue(tableName, out syncStore)) { 

                Type recordType = T2020DatabaseService.GetService().GetTableRecordType(tableName);
                if (recordType != null) {
                    syncStore = buildUpDbRecordStore(recordType);
                    string className = recordType.Name;
                    // The database store is also cached under the record class name, so lookups by
                    // either name return the same instance.
                    if (className != tableName) { 
                        storeMap[className] = syncStore;
                    }
                } else { 
                    syncStore = new MemRecordStore(tableName);
                }
                storeMap[tableName] = syncStore;
            }

            return syncStore;
        }

        // factory for RecordStore wrappers around the table's store
        public static RecordStore<T> getRecordStore<T>() where T : EMobileRecord, new() { 

            // A throwaway T is created only to read its table name, which is why T needs a
            // parameterless constructor.
            T rec = new T();

            return new RecordStore<T>(getMemRecordStore(rec.GetTableName()) );
        }

        protected static SyncStoreInterface buildUpDbRecordStore(Type recordType) { 

            Type genericClass = typeof(DbRecordStore<>);
            Type[] typeArgs = { recordType };
            // Closes DbRecordStore<> over the runtime record type, since that type is known only
            // as a Type value here.
            DbRecordStoreInterface dbStore = (DbRecordStoreInterface)Activator.CreateInstance(genericClass.MakeGenericType(typeArgs)) ;

            // Injects the container's dependencies into the new store before it is cached and
            // returned.
            Resolver.Resolve<IUnityContainer>().BuildUp<DbRecordStoreInterface>(dbStore);

            return dbStore;
        }

    }
}
