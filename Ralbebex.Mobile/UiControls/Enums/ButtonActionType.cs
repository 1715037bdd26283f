namespace Ralbebex.Mobile.UiControls.Enums
{
    /// <summary>
    /// Consists of the specific types of button actions.
    /// </summary>
    public enum ButtonActionType
    {
        /// <summary>
        /// Represents the Skip button type..
        /// </summary>
        SKIP = 1,
        /// <summary>
        /// Represents the Miss button type.
        /// </summary>
        MISS,
        /// <summary>
        /// Represents the Enroute button type.
        /// </summary>
        ENROUTE,
        /// <summary>
        /// Reprsents the Arrive button type.
        /// </summary>
        ARRIVE,
        /// <summary>
        /// Represents the Begin button type.
        /// </summary>
        BEGIN,
        /// <summary>
        /// Represents the Complete button type.
        /// </summary>
        COMPLETE,
        /// <summary>
        /// Represents the Delay button type.
        /// </summary>
        DELAY,
        /// <summary>
        /// Represents the CompleteDelay button type.
        /// </summary>
        COMPLETEDELAY,
        /// <summary>
        /// Represents the Delete button type.
        /// </summary>
        DELETE = 10,
        /// <summary>
        /// Represents the Undo button type.
        /// </summary>
        UNDO,
        /// <summary>
        /// Represents the Exception button type.
        /// </summary>
        EXCEPTION,
        /// <summary>
        /// Represents the Restore button type.
        /// </summary>
        RESTORE,
        /// <summary>
        /// Represents the Reopen button type.
        /// </summary>
        REOPEN,
        /// <summary>
        /// Represents the Pause button type.
        /// </summary>
        PAUSE,
        /// <summary>
        /// Represents the Resume button type.
        /// </summary>
        RESUME,
        /// <summary>
        /// Represents the StartTrip button type.
        /// </summary>
        STARTTRIP,
        /// <summary>
        /// Represents the EndTrip button type.
        /// </summary>
        ENDTRIP,
        /// <summary>
        /// Represents the Adjust button type.
        /// </summary>
        ADJUST,
        /// <summary>
        /// Represents the Close button type.
        /// </summary>
        CLOSE,
        /// <summary>
        /// Represents the Partial Credit button type.
        /// </summary>
        PARTIAL_CREDIT,
        /// <summary>
        /// Represents the BreakPallet button type.
        /// </summary>
        BREAK_PALLET,
        /// <summary>
        /// Represents the Void button type.
        /// </summary>
        VOID,
        /// <summary>
        /// Represents the Accept button type.
        /// </summary>
        ACCEPT,
        /// <summary>
        /// Represents the ConfirmNoti button type.
        /// </summary>
        CONFIRM_NOTI,
        /// <summary>
        /// Represents the Move up button type.
        /// </summary>
        MOVE_UP,
        /// <summary>
        /// Represents the Move down button type.
        /// </summary>
        MOVE_DOWN,
        /// <summary>
        /// Represents the Revisit button type.
        /// </summary>
        REVISIT,
        /// <summary>
        /// Shows the receipt for this stop.
        /// </summary>
        RECEIPT,
        /// <summary>
        /// Add to unload cart.
        /// </summary>
        ADD_TO_UNLOAD_CART,
        /// <summary>
        /// Add to load cart.
        /// </summary>
        ADD_TO_LOAD_CART,
        /// <summary>
        /// Review form instances.
        /// </summary>
        REVIEW_FORMS,
        /// <summary>
        /// Resume draft form instance.
        /// </summary>
        RESUME_DRAFT,
        /// <summary>
        /// Discard draft form instance.
        /// </summary>
        DISCARD_DRAFT,
        /// <summary>
        /// Continue stop with draft instance but do not resume it to be reopened again.
        /// </summary>
        CONTINUE,
        /// <summary>
        /// The reject button type.
        /// </summary>
        REJECT,
        /// <summary>
        /// Represents the Add Item button type.
        /// </summary>
        ADD_ITEM = 51,

        #region Field Document Button Action Types

        /// <summary>
        /// Represents the TripNotStarted button action
        /// </summary>
        TRIP_NOT_STARTED_MESSAGE = 101,
        /// <summary>
        /// Represents the HomeDepotNotComplete button action
        /// </summary>
        HOME_DEPOT_NOT_COMPLETE_MESSAGE = 102,
        /// <summary>
        /// Represents the NotAtThisStop button action
        /// </summary>
        NOT_AT_THIS_STOP_MESSAGE = 103,
        /// <summary>
        /// Represents the Pickup Dependencies Active button action
        /// </summary>
        PICKUP_DEPENDENCIES_MESSAGE = 104,
        /// <summary>
        /// Represents the CompleteStatus button type.
        /// </summary>
        COMPLETE_STATUS_MESSAGE = 105,
        /// <summary>
        /// Represents the CannotVoidStop button type.
        /// </summary>
        CANNOTVOIDSTOPMESSAGE = 106,
        /// <summary>
        /// Represents the ItemCompleted button type.
        /// </summary>
        ITEM_COMPLETED_MESSAGE = 107,
        /// <summary>
        /// Represents the BeginRequired button type.
        /// </summary>
        BEGIN_REQUIRED_MESSAGE = 108,



        /// <summary>
        /// The remove
        /// </summary>
        REMOVE = 201,

        /// <summary>
        /// The replace
        /// </summary>
        REPLACE = 202,

        /// <summary>
        /// The cancel
        /// </summary>
        CANCEL = 203,

        #endregion

        // Actions only callers name.
        AddStop = 301,
        // The messages a stop's row shows in place of its actions: the start depot is not done,
        // another stop is being worked, the stop is complete.
        CannotAddStop = HOME_DEPOT_NOT_COMPLETE_MESSAGE,
        CannotArriveEnroute = NOT_AT_THIS_STOP_MESSAGE,
        CannotChangeStatus = COMPLETE_STATUS_MESSAGE,
        Correct = 305,
        DELIVER_STOP,
        DEPART_DEPOT_NOT_COMPLETE,
        Defer,
        Depart,
        DiscardDeliveries,
        EndBreak,
        StartBreak,
        Finish,
        FrmldDepart,
        ItemArrived,
        JobArrived,
        JobBegin,
        JobStatus,
        LoadCart,
        UnloadCart,
        MarkStopComplete,
        ResumeDelivery,
        RunOut,
        SDLeave,
        Service,
        ServiceFinished,
        ServicingJobs,
        T2020LoadOrUnloadPallet,
        T2020PalletBreak,
        T2020UnloadAllPallet,
        TRIGGER_EXTERNAL_FORMS,
        Undepart,
        View,
        View_Forms,
        Select
    }

}
