using GARVEVEX.Foundation.Core.UnityExt;

using Newtonsoft.Json.Linq;
using Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using GARVEVEX.Foundation.Core.Interfaces;
using SQLite;

namespace GARVEVEX.Foundation.Core.Services
{
    /// <summary>
    /// Base for the app's database services. The connection and lock are static, so every subclass
    /// instance shares one database file and one lock, and only the first constructed instance
    /// picks the file name.
    /// </summary>
    public abstract class SQLiteDatabaseService : IDatabaseService
    {
        [Dependency]
        public IUnityContainer Container { get; set; }

        [Dependency]
        public ILoggerService Logger { get; set; }

        private int _busyTimeoutMSecs;
        public int BusyTimeoutMSecs
        {
            get
            {
                return _busyTimeoutMSecs;
            }
            set
            {
                _busyTimeoutMSecs = value;
                if (primaryConnection != null)
                    primaryConnection.BusyTimeout = TimeSpan.FromMilliseconds(value);
            }
        }
        /// <summary>
        /// Constructor. Opens the shared database connection if it is not open yet, then creates the tables.
        /// </summary>
        /// <param name="dbName">Optional supplied database name. The app name is used if not specified.</param>
        public SQLiteDatabaseService(string dbName = null)
        {
            // Guards the one-time open so two threads constructing services at once cannot both
            // create a connection.
            lock (Locker)
            {
                if (primaryConnection == null)
                {
                    // use supplied db name. Else default to app name


                    if (dbName == null)
                        dbName = Resolver.Resolve<IPlatformService>().AppName;

                    // Appends ".db" only when missing, so "Notes" and "Notes.db" open the same
                    // file.
                    if (dbName.EndsWith(DB_SUFFIX) == false)
                        dbName += DB_SUFFIX;

                    var fileService = Resolver.Resolve<IFileService>();
                    var pathName = fileService.GetPrivatePath();
                    var dbPath = Path.Combine(pathName, dbName);
                    
                    primaryConnection = new SQLiteConnection(dbPath, false);
                }
            }
            // Runs on every construction, after the shared connection exists; CreateTable leaves
            // existing tables as they are, so repeated instances are harmless.
            CreateDatabase();
            // Keeps a timeout set earlier on this instance, otherwise defaults to 200 ms. The
            // setter also pushes the value to the shared connection, so the last instance
            // constructed wins for everyone.
            BusyTimeoutMSecs = _busyTimeoutMSecs>0 ? _busyTimeoutMSecs : 200;
        }
        public abstract List<System.Type> GetTables();

        public virtual void CreateDatabase()
        {
            foreach (var tableType in GetTables())
                CreateTable(tableType);
        }

        /// <summary>
        /// Drops every table listed by GetTables; with recreateDatabase true they come back empty.
        /// </summary>
        public virtual void DropDatabase(bool recreateDatabase= false)
        {
            foreach (var tableType in GetTables())
                DropTable(tableType);
            if(recreateDatabase)
                CreateDatabase();
        }

        /// <summary>
        /// Save changes
        /// </summary>
        public int Update<T>(T item)
        {
            lock (Locker)
            {
                return primaryConnection.Update(item);
            }
        }

        /// <summary>
        /// Delete specific item.
        /// </summary>
        /// <param name="item"></param>
        public int Delete<T>(T item)
        {
            lock (Locker)
            {
                return primaryConnection.Delete(item);
            }
        }

        /// <summary>
        /// Delete specific item.
        /// </summary>
        /// <param name="item"></param>
        public int Delete(object item)
        {
            lock (Locker)
            {
                return primaryConnection.Delete(item);
            }
        }

        /// <summary>
        /// Delete item with the given luid
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="luid"></param>
        /// <returns></returns>
        public int Delete<T>(uint luid)
        {
            lock (Locker)
            {
                return primaryConnection.Delete<T>(luid);
            }
        }

        /// <summary>
        /// Insert a new entity in the database.
        /// </summary>
        /// <typeparam name="T">SQLite type for the entity.</typeparam>
        /// <param name="item">Entity to add.</param>
        public int Insert<T>(T item)
        {
            lock (Locker)
            {
                return primaryConnection.Insert(item);
            }
        }

        /// <summary>
        /// The lookup and the insert run under one lock, so two threads asking for the same missing
        /// entity cannot both insert it. If the query throws, UnlockedQuery returns null and
        /// FirstOrDefault on null throws.
        /// </summary>
        public T GetOrInsert<T>(DbServiceCreateEntity<T> createEntity, string query, params object[] args)
            where T : class, new()
        {
            T entity = null;
            lock (Locker)
            {
                entity = UnlockedQuery<T>(query, args).FirstOrDefault();

                if (entity == null)
                {
                    // The factory runs inside the lock, so it must not block on another thread
                    // that needs the database.
                    entity = createEntity();
                    primaryConnection.Insert(entity);
                }

                

            }

            return entity;
        }

        /// <summary>
        /// All items go in one transaction, so either all are inserted or none are. Returns false
        /// and logs the error instead of throwing.
        /// </summary>
        public bool InsertItems<T>(IEnumerable<T> items)
            where T : IEntityBase
        {
            lock (Locker)
            {
                try
                {

                    primaryConnection.RunInTransaction(() =>
                    {
                        primaryConnection.InsertAll(items, true);
                    });

                    return true;

                }
                catch (Exception ex)
                {
                    // Undoes whatever part of the transaction was still open when the exception
                    // arrived.
                    primaryConnection.Rollback();
                    Logger.Error(ex, "SQLite service -- insertItems failed");
                }

            }

            return false;
        }

        public T FirstOrDefault<T>()
            where T : class, new()
        {
            lock (Locker)
            {
                var entity = primaryConnection.Table<T>().FirstOrDefault();
                // Injects dependencies into the loaded entity, as UnlockedQuery does for query
                // results.
                if (entity != null)
                    Container.BuildUp(entity);

                return entity;
            }
        }

        /// <summary>
        /// Executes custom query from caller. Caller is responsible for ensuring
        /// args match the count of ? in query string
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="query">Query to exec</param>
        /// <param name="args">Variable length args. Numeric values should be cast as a double. All other types passed in as-is.</param>
        /// <returns>List of entities or null</returns>
        public List<T> Query<T>(string query, params object[] args)
            where T : class, new()
        {
            lock (Locker)
            {
                return UnlockedQuery<T>(query, args);
            }
        }

        /// <summary>
        /// Callers must already hold Locker. Returns null, not an empty list, when the query fails,
        /// so callers have to check for null.
        /// </summary>
        private List<T> UnlockedQuery<T>(string query, params object[] args)
            where T : class, new()
        {
            try
            {
                var results = primaryConnection.Query<T>(query, args);
                foreach (var entity in results)
                {
                    Container.BuildUp(entity);
                }

                return results;
            }


            catch (Exception ex)
            {

                Logger.Warning(ex, $"Error executing query for {typeof(T).Name}");
                return null;
            }
        }

        /// <summary>
        /// Returns the first matching record for the given primary key.
        /// </summary>
        public T GetItem<T>(string Id) where T : class, IEntityBase, new()
        {
            lock (Locker)
            {

                return primaryConnection.Get<T>(Id);


            }
        }

        /// <summary>
        /// Returns the first matching record for the given primary key.
        /// </summary>
        public T GetObject<T>(object Id) where T : class, new()
        {
            lock (Locker)
            {
                return primaryConnection.Get<T>(Id);
            }
        }

        /// <summary>
        /// Delete all records in the database for the given CLR type.
        /// </summary>
        /// <returns>Number of records removed.</returns>
        public int DeleteAll<T>()
        {
            return DeleteAll(typeof(T));
        }

        /// <summary>
        /// Delete all records in the database for the given type
        /// </summary>
        /// <param name="t">CLR type.</param>
        /// <returns>Number of records removed.</returns>
        public int DeleteAll(Type t)
        {
            lock (Locker)
            {
                try
                {
                    // A TableMapping is built from the type, so this works for types that have
                    // never been used as a generic argument.
                    return primaryConnection.DeleteAll(new TableMapping(t));
                }
                catch (SQLiteException ex)
                {
                    // A type with no table yet counts as zero rows deleted rather than an error.
                    // Every other SQLite failure is rethrown.
                    if (ex.Message.Contains("no such table"))
                    {
                        return 0;
                    }

                    throw;
                }
            }
        }

        /// <summary>
        /// Uses InsertOrReplace which also requires a (<see cref="PrimaryKey"/>) to function properly.
        /// </summary>
        public int InsertOrReplace(object obj)
        {
            lock (Locker)
            {
                return primaryConnection.InsertOrReplace(obj);
            }
        }

        /// <summary>
        /// Uses InsertOrReplace which also requires a (<see cref="PrimaryKey"/>) to function properly.
        /// </summary>
        public int InsertOrReplace(object obj, Type objType)
        {
            lock (Locker)
            {
                return primaryConnection.InsertOrReplace(obj, objType);
            }
        }

        /// <summary>
        /// Uses InsertOrReplace which also requires a (<see cref="PrimaryKey"/>) to function properly.
        /// </summary>
        public bool InsertOrReplaceAll(IEnumerable objects)
        {
            // Locker is re-entrant, so the nested InsertOrReplace calls on the same thread take it
            // again without deadlocking.
            lock (Locker)
            {
                // Opened outside the try, so if starting the transaction fails, nothing is rolled
                // back.
                primaryConnection.BeginTransaction();

                try
                {
                    foreach (var item in objects)
                    {
                        InsertOrReplace(item);
                    }

                    primaryConnection.Commit();
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "DB InsertOrReplaceAll exception");
                    primaryConnection.Rollback();
                    return false;
                }
            }
        }

        /// <summary>
        /// End transaction, releasing lock so other callers are unblocked.
        /// </summary>
        public void Rollback()
        {
            try
            {
                primaryConnection.Rollback();
            }
            finally
            {
                // Releases the lock taken in BeginTransaction even when the rollback throws.
                Monitor.Exit(Locker);
            }
        }

        /// <summary>
        /// End transaction, releasing lock so other callers are unblocked.
        /// </summary>
        public void Commit()
        {
            try
            {
                primaryConnection.Commit();
            }
            finally
            {
                // Releases the lock even when the commit throws, so other callers are not blocked
                // forever.
                Monitor.Exit(Locker);
            }
        }

        /// <summary>
        /// T SELECT statement that only returns one value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="query"></param>
        /// <returns></returns>
        public T ExecuteScalar<T>(string query)
        {
            lock (Locker)
            {
                return primaryConnection.ExecuteScalar<T>(query);
            }
        }

        /// <summary>
        /// Starts transaction, locking database connection. Implement try/finally to unlock database.
        /// Caller must explicitly call either Commit() or Rollback() to unlock the database.
        /// </summary>
        public void BeginTransaction()
        {
            //Lock and hold to allow transaction sempahore to be held until may commit changes through committransaction
           Monitor.Enter(Locker);

            primaryConnection.BeginTransaction();
        }
        
        public bool InsertOrReplaceAll(IEnumerable objects, Type objType)
        {
            lock (Locker)
            {
                primaryConnection.BeginTransaction();

                try
                {
                    foreach (var item in objects)
                    {
                        InsertOrReplace(item, objType);
                    }

                    primaryConnection.Commit();
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, $"DB InsertOrReplaceAll exception");
                    primaryConnection.Rollback();
                    return false;
                }
            }
        }

        /// <summary>
        /// Static, so one lock serializes every use of the shared connection across all service
        /// instances.
        /// </summary>
        private static readonly object Locker = new object();

        private static SQLiteConnection primaryConnection;

        /// <summary>
        /// Create a database table if it does not already exist.
        /// </summary>
        /// <param name="t">CLR type corresponding to SQLite table.</param>
        public void CreateTable(System.Type t)
        {
            lock (Locker)
                primaryConnection.CreateTable(t);
        }

        /// <summary>
        /// Create a database table if it does not already exist.
        /// </summary>
        public void CreateTable<T>()
        {
            lock (Locker)
                primaryConnection.CreateTable<T>();
        }
        


        /// <summary>
        /// Drop a database table.
        /// </summary>
        /// <typeparam name="T">CLR type corresponding to SQLite table.</typeparam>
        /// <returns>Return true on success. False on failure.</returns>
        public bool DropTable<T>()
        {
            return DropTable(typeof(T));
        }
        /// <summary>
        /// Drop a database table.
        /// </summary>
        /// <param name="type">CLR type corresponding to SQLite table.</param>
        /// <returns>Return true on success. False on failure.</returns>
        public bool DropTable(Type type)
        {
            // Stays -1 when the transaction body never runs, and the method then reports failure.
            int rtn;
            lock (Locker)
            {
                try
                {
                    rtn = -1;
                    primaryConnection.RunInTransaction(() =>
                    {
                        // DropTable has only a generic form keyed by type, so it is called through
                        // reflection with the runtime type.
                        var method = DropTableMethod.MakeGenericMethod(type);
                        rtn = (int)method.Invoke(primaryConnection, null);
                    });

                    Logger.Debug($"Dropped table {type.Name}");
                    return rtn != -1;
                }
                catch (Exception ex)
                {
                    Logger.Warning(ex, $"Error dropping table {type.Name}");
                    // we had a strange exception, so rollback the tran
                    primaryConnection.Rollback();
                    return false;
                }
            }
        }

        /// <summary>
        /// Per-instance cache of the reflected DropTable&lt;T&gt; method, found once on first use.
        /// </summary>
        MethodInfo _dropTableMethod = null;
        const int SQLITE_FAILURE = -1; // matches Sqlite.Orm, done for Intellisense assist
        const int SQLITE_SUCCESS = 0;
        MethodInfo DropTableMethod
        {
            get
            {
                if (_dropTableMethod == null)
                    _dropTableMethod = GetDropTableMethod();

                return _dropTableMethod;
            }
        }

        /// <summary>
        /// Returns the first generic overload named DropTable, or null if there is none.
        /// </summary>
        MethodInfo GetDropTableMethod()
        {
            var m = typeof(SQLiteConnection).GetTypeInfo().GetDeclaredMethods("DropTable");
            foreach (var m1 in m)
                if (m1.IsGenericMethod)
                    return m1;

            return null;
        }

        public List<T> SelectAll<T>() where T : class, new()
        {
            var str = $"SELECT * FROM {GetTableName<T>()}";
            var items = Query<T>(str);
            return items;
        }

        public List<T> SelectListByOwnerId<T>(string ownerId) where T : class, new()
        {
            // The single argument binds to @ownerId. Entities without an OwnerId column make the
            // query fail, and this returns null.
            var str = $"SELECT * FROM {GetTableName<T>()} WHERE OwnerId=@ownerId";
            var items = Query<T>(str, ownerId);
            return items;
        }

        public T SelectObjByOwnerId<T>(string ownerId) where T : class, new()
        {
            var items = SelectListByOwnerId<T>(ownerId);
            if (items != null && items.Count > 0)
                return items[0];

            return null;
        }

        const string DB_SUFFIX = ".db";

        /// <summary>
        /// Count records of a given Type.
        /// </summary>
        /// <typeparam name="T">Data type to count</typeparam>
        public int GetRecordCount<T>()
        {
            return GetRecordCount(typeof(T));
        }

        /// <summary>
        /// Count records of a given Type.
        /// </summary>
        /// <param name="type">Data type to count.</param>
        public int GetRecordCount(Type type)
        {
            // Runs under Locker and returns 0 on any error, including a missing table.
            try
            {
                string command = $"SELECT COUNT(*) FROM {GetTableName(type)}";
                lock (Locker)
                    return primaryConnection.ExecuteScalar<int>(command);
            }
            catch (Exception ex)
            {
                Logger.Warning(ex, $"Error getting record count for {GetTableName(type)}");
                return 0;
            }
        }

        /// <summary>
        /// Uses the name from the Table attribute when present, so the SQL matches the mapped table
        /// rather than the class name.
        /// </summary>
        string GetTableName(Type T)
        {
            // is the actual table name different than the class name?
            var tableAttrib = T.GetCustomAttribute<TableAttribute>();
            return tableAttrib?.Name ?? T.Name;
        }

        string GetTableName<T>()
        {
            return GetTableName(typeof(T));
        }




    }
}
