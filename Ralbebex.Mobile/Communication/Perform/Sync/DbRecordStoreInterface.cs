/*
 * Sync store contract that also carries a Unity container and logger, both marked for injection
 * with Unity's Dependency attribute.
 */
using Unity;
using GARVEVEX.Foundation.Core.Interfaces;

namespace Ralbebex.Mobile.Communication.Perform.Sync
{
    public interface DbRecordStoreInterface : SyncStoreInterface
    {
        [Dependency]
        IUnityContainer Container { get; set; }


        [Dependency]
        ILoggerService Logger { get; set; }
    }
}
