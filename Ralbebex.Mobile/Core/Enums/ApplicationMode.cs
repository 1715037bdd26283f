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

        // Other names the code uses for the modes above.
        Offline = TRACKER, OFFLINE = TRACKER,
        Driver = TRACKDRIVER,
        Routing = DELIVERY, LMD_Delivery = DELIVERY,
        MultiStopModification = MERCHANDISER,

        // Modes that no name above stands for.
        TEST = 6,
        TripBasedMonitoring,
        TripSnapshotConfigRetrieval,
        DemoMode,
        Mobile,
        TripManifest,
        LMD_Offload,
        Themeless,
        ThinClient,
        SingleServerWithGroups,
        InspectOnly,
    };
}
