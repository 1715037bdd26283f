/*
 * Persists a list of GuidLuidMap entries as one entity in a key-value store that is resolved on
 * each call. SaveMaps writes the whole list as a single object, GetMaps returns null when no
 * entity is stored, and ClearMaps removes the entity.
 */
using Ralbebex.Mobile.Communication.Perform.Link;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Communication.Perform.Sync
{
    public class GuidLuidMapStore
    {
        protected static IKeyValueStoreService KeyValueStoreService => 
            Resolver.Resolve<IKeyValueStoreService>();

        public List<GuidLuidMap> Maps { get; set; }

        public static void SaveMaps(List<GuidLuidMap> maps) {
            KeyValueStoreService.SaveEntity( new GuidLuidMapStore { Maps = maps } );
        }

        public static List<GuidLuidMap> GetMaps() {
            return KeyValueStoreService.GetEntity<GuidLuidMapStore>()?.Maps;
        }

        public static void ClearMaps() {
            KeyValueStoreService.RemoveEntity<GuidLuidMapStore>();
        }
    }
}
