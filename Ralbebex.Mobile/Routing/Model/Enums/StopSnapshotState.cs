/*
 * Stop snapshot states numbered 0 to 3 implicitly, where Added, Moved and Deleted equal the names
 * before them.
 */
namespace Ralbebex.Mobile.Routing.Model.Enums
{
    public enum StopSnapshotState
    {
        NEWSTOP,
        Added = NEWSTOP,
        REORDEREDSTOP,
        Moved = REORDEREDSTOP,
        DELETEDSTOP,
        Deleted = DELETEDSTOP,
        BEINGSERVICEDSTOP
    }
}
