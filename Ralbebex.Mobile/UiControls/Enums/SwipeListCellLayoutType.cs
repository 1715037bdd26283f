namespace Ralbebex.Mobile.UiControls.Enums
{
    /// <summary>
    ///     Consists of the specific types of layout.
    /// </summary>
    public enum SwipeListCellLayoutType
    {
        /// <summary>
        ///     Represents the common layout type.
        /// </summary>
        COMMON = 0,

        /// <summary>
        ///     Represents the stop tier model for layout type.
        /// </summary>
        STOPTIERMODEL,

        /// <summary>
        ///     Represents the Job tier model for layout type.
        /// </summary>
        JOBTIERMODEL,

        /// <summary>
        ///     Represents the Item tier model for layout type.
        /// </summary>
        ITEMTIERMODEL,

        /// <summary>
        ///     Represents the Route tier model for layout type.
        /// </summary>
        ROUTETIERMODEL,

        /// <summary>
        ///     Represents the DVSC Summary layout type.
        /// </summary>
        DVSC_SUMMARYROW,

        /// <summary>
        ///     The names the Android swipe list uses for the tier layouts above.
        /// </summary>
        StopTier = STOPTIERMODEL,
        Job = JOBTIERMODEL,
        ItemTier = ITEMTIERMODEL,
        DVSCSummaryRow = DVSC_SUMMARYROW,

        /// <summary>
        ///     Stop rows by the kind of stop, and the one-row text and two-row DVSC layouts.
        /// </summary>
        Break,
        Delivery,
        Pickup,
        SingleRowText,
        TwoRowDVSC
    }
}
