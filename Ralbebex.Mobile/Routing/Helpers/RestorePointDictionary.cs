/*
 * Maps a stop's Id to the Id of a saved full copy of that stop, held in memory and mirrored in
 * RestorePointEntity rows. The constructor loads existing rows and registers the instance as a
 * singleton with Resolver. Adding, loading and lookups share one lock; adding a point saves the
 * copy through the routing service and writes its row.
 */
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.Persistence.Entities;
using Ralbebex.Mobile.Routing.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Unity;
using Stop = Ralbebex.Mobile.Routing.Model.Models.Stop;

namespace Ralbebex.Mobile.Routing.Helpers
{
    public class RestorePointDictionary : Dictionary<string, string>
    {
        /// <summary>
        /// Resolved from Container on each access, as is DbService.
        /// </summary>
        public IRoutingService Routing => Container.Resolve<IRoutingService>();

        public IDatabaseService DbService => Container.Resolve<IDatabaseService>();

        public IUnityContainer Container { get; set; }

        public RestorePointDictionary(IUnityContainer container)
        {
            Container = container;
            InitDictionary();
            Resolver.RegisterSingleton(this);
        }

        /// <summary>
        /// Field initializers run before the constructor body, so the lock exists when the
        /// constructor calls InitDictionary.
        /// </summary>
        private readonly object collectionLock = new object();

        public void InitDictionary()
        {
            lock (collectionLock)
            {
                var points = DbService.Query<RestorePointEntity>("select * from RestorePointEntity");
                if (points.Any())
                {
                    points.ForEach(p => Add(p.Id, p.RestorePointId));
                }
            }

        }

        /// <summary>
        /// Break stops are never stored. An existing point is kept unless force is set; when it is
        /// set, the old point is removed and replaced.
        /// </summary>
        public void Add(Stop value, bool force = false)
        {
            lock (collectionLock)
            {
                string key = value.Id;
                if (value.IsBreak || (ContainsKey(key) && !force))
                {
                    return;
                }

                // store a full copy
                Stop rStop = value.CloneStop(true);
                // The clone keeps the original StopId, while the clone's Id is what the dictionary
                // stores.
                rStop.StopId = value.StopId;
                if (ContainsKey(key))
                {
                    RemovePoint(key);
                }

                Add(key, rStop.Id);
                rStop.IsRestorePointStop = true;
                Routing.SaveStop(rStop);

                RestorePointEntity entity = new RestorePointEntity() { Id = key, RestorePointId = rStop.Id };
                DbService.InsertOrReplace(entity);
            }
        }

        public Stop GetRestorePoint(string key)
        {
            lock (collectionLock)
            {
                if (TryGetValue(key, out string id))
                {
                    // An unknown key returns null.
                    return Routing.RestoreStop(id);
                }

                return null;
            }

        }

        /// <summary>
        /// Takes no lock itself; Add calls it while already holding the lock.
        /// </summary>
        public void RemovePoint(string key)
        {
            this.Remove(key);
            DbService.Query<RestorePointEntity>("delete from RestorePointEntity where Id = ?", key);
        }
    }
}
