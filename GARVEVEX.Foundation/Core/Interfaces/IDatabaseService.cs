using System;
using System.Collections;
using System.Collections.Generic;
using GARVEVEX.Foundation.Core.Services;

namespace GARVEVEX.Foundation.Core.Interfaces
{
    /// <summary>
    /// The app's SQLite database, as SQLiteDatabaseService offers it.
    /// </summary>
    public interface IDatabaseService
    {
        void CreateDatabase();
        void DropDatabase(bool recreateDatabase = false);

        int Update<T>(T item);
        int Delete<T>(T item);
        int Delete(object item);
        int Delete<T>(uint luid);
        int Insert<T>(T item);
        T GetOrInsert<T>(DbServiceCreateEntity<T> createEntity, string query, params object[] args) where T : class, new();
        bool InsertItems<T>(IEnumerable<T> items) where T : IEntityBase;
        T FirstOrDefault<T>() where T : class, new();
        List<T> Query<T>(string query, params object[] args) where T : class, new();
        T GetItem<T>(string Id) where T : class, IEntityBase, new();
        T GetObject<T>(object Id) where T : class, new();
        int DeleteAll<T>();
        int DeleteAll(Type t);
        int InsertOrReplace(object obj);
        int InsertOrReplace(object obj, Type objType);
        bool InsertOrReplaceAll(IEnumerable objects);
        bool InsertOrReplaceAll(IEnumerable objects, Type objType);

        void BeginTransaction();
        void Commit();
        void Rollback();

        T ExecuteScalar<T>(string query);
        void CreateTable(Type t);
        void CreateTable<T>();
        bool DropTable<T>();
        bool DropTable(Type type);
        List<T> SelectAll<T>() where T : class, new();
        List<T> SelectListByOwnerId<T>(string ownerId) where T : class, new();
        T SelectObjByOwnerId<T>(string ownerId) where T : class, new();
        int GetRecordCount<T>();
        int GetRecordCount(Type type);
    }
}
