/*
 * Kinds of sync, each with an explicit number; None, value 0, is the enum's default.
 */
namespace Ralbebex.Mobile.Communication.Perform.Sync
{
    public enum T2020SyncType
    {
        None=0,
        Admin=1,
        Init=2,
        Update=3,
        OTA=4,
        Finalize=5,
        OTAViaUpdate=6,
        Vehicle=7,
        Route=8

    }
}
