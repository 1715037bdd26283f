/*
 * Tells whether an action type is one of the eight types that ActionButton turns into a toast
 * message instead of an action button.
 */
using Ralbebex.Mobile.UiControls.Enums;

namespace Ralbebex.Mobile.UiControls.SwipeElements
{
    public static class ActionButttonExtensions
    {
        /// <summary>
        /// Must stay in step with the message cases in ActionButton's constructor switch; any other
        /// value, including unlisted ones, returns false.
        /// </summary>
        public static bool IsMessage(this ButtonActionType btn)
        {
            return btn == ButtonActionType.TRIP_NOT_STARTED_MESSAGE ||
                   btn == ButtonActionType.HOME_DEPOT_NOT_COMPLETE_MESSAGE ||
                   btn == ButtonActionType.NOT_AT_THIS_STOP_MESSAGE ||
                   btn == ButtonActionType.PICKUP_DEPENDENCIES_MESSAGE ||
                   btn == ButtonActionType.COMPLETE_STATUS_MESSAGE ||
                   btn == ButtonActionType.ITEM_COMPLETED_MESSAGE ||
                   btn == ButtonActionType.BEGIN_REQUIRED_MESSAGE ||
                   btn == ButtonActionType.CANNOTVOIDSTOPMESSAGE
                ;
        }
    }
}
