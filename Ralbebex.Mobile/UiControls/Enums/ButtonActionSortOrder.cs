namespace Ralbebex.Mobile.UiControls.Enums
{
    /// <summary>
    /// Consists of the sort orders for button actions
    /// </summary>
    public enum ButtonActionSortOrder
    {
        /// <summary>
        /// Represents the first button..
        /// </summary>
        FIRST = 1000,
        /// <summary>
        /// Represents Add Item button action
        /// </summary>
        ADD_ITEM,
        /// <summary>
        /// Represents Revisit button action
        /// </summary>
        REVISIT,
        /// <summary>
        /// Represents Reopen button action
        /// </summary>
        REOPEN,
        /// <summary>
        /// Represents Restore button action
        /// </summary>
        RESTORE,
        /// <summary>
        /// Represents Undo button action
        /// </summary>
        UNDO,
        /// <summary>
        /// Represents Pause button action
        /// </summary>
        PAUSE,
        /// <summary>
        /// Represents Delay button action
        /// </summary>
        DELAY,
        /// <summary>
        /// Represents Skip button action
        /// </summary>
        SKIP,
        /// <summary>
        /// Represents Break Pallet button action
        /// </summary>
        BREAK_PALLET,
        /// <summary>
        /// Represents Partial Credit button action
        /// </summary>
        PARTIAL_CREDIT,
        /// <summary>
        /// Represents Adjust button action
        /// </summary>
        ADJUST,
        /// <summary>
        /// Represents Close button action
        /// </summary>
        CLOSE,
        /// <summary>
        /// Represents Miss button action
        /// </summary>
        MISS,
        /// <summary>
        /// Represents Enroute button action
        /// </summary>
        ENROUTE,
        /// <summary>
        /// Represents Arrive button action
        /// </summary>
        ARRIVE,
        /// <summary>
        /// Represents Begin button action
        /// </summary>
        BEGIN,
        /// <summary>
        /// Represents Exception button action
        /// </summary>
        EXCEPTION,
        /// <summary>
        /// Represents Complete button action
        /// </summary>
        COMPLETE,
        /// <summary>
        /// Represents Resume button action
        /// </summary>
        RESUME,
        /// <summary>
        /// Represents CompleteDelay button action
        /// </summary>
        COMPLETEDELAY,
        /// <summary>
        /// Represents Accept button action
        /// </summary>
        ACCEPT,
        /// <summary>
        /// Represents Reject button action
        /// </summary>
        REJECT,
        /// <summary>
        /// Represents Move up button action
        /// </summary>
        MOVE_UP,
        /// <summary>
        /// Represents Move down button action
        /// </summary>
        MOVE_DOWN,
        /// <summary>
        /// Represents Delete button action
        /// </summary>
        DELETE,
        /// <summary>
        /// Represents StartTrip button action
        /// </summary>
        STARTTRIP,
        /// <summary>
        /// Represents ConfirmNoti button action
        /// </summary>
        CONFIRM_NOTI,
        /// <summary>
        /// Represents Void button action
        /// </summary>
        VOID,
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
        CONTINUE
    }
}
