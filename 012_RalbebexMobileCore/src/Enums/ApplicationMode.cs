namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// Values are reported through ToString in TrackAppMode, so renaming a member changes that
    /// data.
    /// </summary>
    public enum ApplicationMode
    {
        TRACKER,
        TRACKDRIVER,
        DELIVERY,
        MERCHANDISER,
        DVSC,
        T2020,
    };
}
