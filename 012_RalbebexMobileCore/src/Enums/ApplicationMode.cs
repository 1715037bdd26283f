namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// Values are reported through ToString in TrackAppMode, so renaming a member changes that
    /// data.
    /// </summary>
    public enum ApplicationMode
    {
        TRACKER,
        Mobile = TRACKER,
        TripBasedMonitoring = TRACKER,
        TRACKDRIVER,
        Driver = TRACKDRIVER,
        DELIVERY,
        Routing = DELIVERY,
        LMD_Delivery = DELIVERY,
        SingleServerWithGroups = DELIVERY,
        MERCHANDISER,
        MultiStopModification = MERCHANDISER,
        DVSC,
        T2020,
        TripSnapshotConfigRetrieval = T2020,
        // Values that only callers name.
        TripManifest = 6,
        LMD_Offload = 7,
        Themeless = 8,
        ThinClient = 9,
        OFFLINE = 10,
        Offline = OFFLINE,
        TEST = 11,
        DemoMode = 12,
        InspectOnly = 13,
    };
}
