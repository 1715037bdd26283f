/*
 * Describes one button or message for a swipe action, as a Xamarin.Forms bindable object. A
 * constructor takes a ButtonActionType and routes it through a switch to one of the private
 * SetButton helpers. Action types get a localized caption, an image file name and a sort position.
 * Message types get only a localized message and the toast flag. SortOrder is the key
 * ActionButtonCollection sorts by. Localization and style lookups use services resolved through
 * Resolver for each instance.
 */
using Ralbebex.Mobile.UiControls.Enums;
using Ralbebex.Mobile.UiControls.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Xamarin.Forms;

namespace Ralbebex.Mobile.UiControls.SwipeElements
{
    public class ActionButton : BindableObject
    {
        /// <summary>
        /// Resolved in a property initializer, which runs before any constructor body, so the
        /// constructors' SetButton calls can already use it for text lookups.
        /// </summary>
        private ILocalizationService Localization { get; set; } = Resolver.Resolve<ILocalizationService>();

        /// <summary>
        /// Only the colour getters below read it, and they ask it again on every read rather than
        /// caching a colour.
        /// </summary>
        private IStyleService StyleService { get; set; } = Resolver.Resolve<IStyleService>();

        #region Bindable Properties
        /// <summary>
        /// Each bindable property pairs a static descriptor with a CLR wrapper that reads and
        /// writes through GetValue and SetValue, so bindings see the values the constructors
        /// assign.
        /// </summary>
        public static BindableProperty ActionButtonIdProperty = BindablePropertyUtil.Create<string>("ActionButtonId", typeof(ActionButton));
        public string ActionButtonId
        {
            set { SetValue(ActionButtonIdProperty, value); }
            get { return (string)GetValue(ActionButtonIdProperty); }
        }

        /// <summary>
        /// Holds the localized caption, not the resource key; SetButton looks the key up before
        /// storing it.
        /// </summary>
        public static BindableProperty ActionButtonTextProperty = BindablePropertyUtil.Create<string>("ActionButtonText", typeof(ActionButton));
        public string ActionButtonText
        {
            set { SetValue(ActionButtonTextProperty, value); }
            get { return (string)GetValue(ActionButtonTextProperty); }
        }

        /// <summary>
        /// Stored as an int cast from ButtonActionType rather than as the enum, so comparisons such
        /// as the one against ActionButtonCollection.ActionTypeEnum.Undo work on integer values.
        /// </summary>
        public static BindableProperty ActionTypeProperty = BindablePropertyUtil.Create<int>("ActionType", typeof(ActionButton));
        public int ActionType
        {
            set { SetValue(ActionTypeProperty, value); }
            get { return (int)GetValue(ActionTypeProperty); }
        }

        /// <summary>
        /// An image file name such as "stop_skip.png", not a loaded image; only action-type buttons
        /// get one.
        /// </summary>
        public static BindableProperty ImageSourceProperty = BindablePropertyUtil.Create<string>("ImageSource", typeof(ActionButton));
        public string ImageSource
        {
            set { SetValue(ImageSourceProperty, value); }
            get { return (string)GetValue(ImageSourceProperty); }
        }

        /// <summary>
        /// Position among the buttons of one collection, used as the sort key by
        /// ActionButtonCollection. Named types take it from ButtonActionSortOrder, while the
        /// four-argument constructor stores whatever number it is given.
        /// </summary>
        public static BindableProperty SortOrderProperty = BindablePropertyUtil.Create<int>("SortOrder", typeof(ActionButton));
        public int SortOrder
        {
            set { SetValue(SortOrderProperty, value); }
            get { return (int)GetValue(SortOrderProperty); }
        }

        /// <summary>
        /// Set only for message types, together with IsToast; for those types the constructor
        /// leaves caption, image and sort order unset.
        /// </summary>
        public static BindableProperty MessageTextProperty = BindablePropertyUtil.Create<string>("MessageText", typeof(ActionButton));
        public string MessageText
        {
            set { SetValue(MessageTextProperty, value); }
            get { return (string)GetValue(MessageTextProperty); }
        }

        /// <summary>
        /// True marks this entry as a message to show rather than an action button; only the
        /// message overload of SetButton sets it.
        /// </summary>
        public static BindableProperty IsToastProperty = BindablePropertyUtil.Create<bool>("IsToast", typeof(ActionButton));
        public bool IsToast
        {
            set { SetValue(IsToastProperty, value); }
            get { return (bool)GetValue(IsToastProperty); }
        }
        #endregion

        /// <summary>
        /// Recomputed on every read: it resolves the platform service, asks whether this is a dual
        /// app, and picks "Header_BackgroundColor2" in that case or "Header_BackgroundColor"
        /// otherwise, with "Black" passed alongside the key. It is not bindable and raises no
        /// change notification, so a binding keeps the value it first read.
        /// </summary>
        public Color ButtonBackgroundColour
        {
            get
            {
                return StyleService.GetColor(Resolver.Resolve<Mobile.Core.Interfaces.IPlatformSpecificService>().IsDualApp() ? "Header_BackgroundColor2" : "Header_BackgroundColor", "Black");
            }
        }

        /// <summary>
        /// Delegates to the style service on each read; like the background colour it raises no
        /// change notification.
        /// </summary>
        public Color PrimaryTextColour
        {
            get
            {
                return StyleService.PrimaryTextColour();
            }
        }

        #region Constructors

            /// <summary>
            /// Builds a button from explicit parts and bypasses the switch below. The enum is cast
            /// and stored as ActionType, then the caption key, image name and raw sort order go to
            /// the int overload of SetButton. For example, a sort order of 5 is stored as 5
            /// whatever ButtonActionSortOrder lists for that type.
            /// </summary>
            public ActionButton(string textRscId, string imageSource, ButtonActionType buttonActionType, int sortOrder)
            {
                this.ActionType = (int)buttonActionType;
                SetButton(textRscId, imageSource, sortOrder);
            }

            /// <summary>
            /// Maps a known action type to its fixed caption key, image and sort position.
            /// ActionType is stored first, so every branch has it, message types included. The
            /// eight message types take the single-argument SetButton path, every other listed type
            /// takes the three-argument path, and any unlisted value falls to the default branch.
            /// </summary>
            public ActionButton(ButtonActionType? buttonActionType)
            {
                this.ActionType = (int)buttonActionType;
                switch (buttonActionType)
                {
                case ButtonActionType.SKIP:
                    SetButton("RoutingStatus_SKIP", "stop_skip.png", ButtonActionSortOrder.SKIP);
                    break;

                case ButtonActionType.MISS:
                    SetButton("RoutingStatus_MISSED", "stop_missed.png", ButtonActionSortOrder.MISS);
                    break;
                case ButtonActionType.ENROUTE:
                    SetButton("RoutingStatus_ENROUTE", "stop_enroute.png", ButtonActionSortOrder.ENROUTE);
                    break;
                case ButtonActionType.ARRIVE:
                    SetButton("RoutingStatus_ARRIVE", "stop_arrived.png", ButtonActionSortOrder.ARRIVE);
                    break;
                // BEGIN reuses the arrived image from ARRIVE but has its own caption key and sort
                // position.
                case ButtonActionType.BEGIN:
                    SetButton("RoutingStatus_BEGIN", "stop_arrived.png", ButtonActionSortOrder.BEGIN);
                    break;
                case ButtonActionType.COMPLETE:
                    SetButton("RoutingStatus_COMPLETE", "ic_action_accept.png", ButtonActionSortOrder.COMPLETE);
                    break;
                case ButtonActionType.DELAY:
                    SetButton("RoutingStatus_DELAYED", "ic_action_time.png", ButtonActionSortOrder.DELAY);
                    break;
                case ButtonActionType.COMPLETEDELAY:
                    SetButton("RoutingStatus_DELAYCOMPLETE", "ic_action_time.png", ButtonActionSortOrder.COMPLETEDELAY);
                    break;
                case ButtonActionType.DELETE:
                    SetButton("ButtonActionType_DELETE", "ic_action_cancel.png", ButtonActionSortOrder.DELETE);
                    break;
                case ButtonActionType.UNDO:
                    SetButton("Common_Undo", "ic_action_undo.png", ButtonActionSortOrder.UNDO);
                    break;
                case ButtonActionType.RESTORE:
                    SetButton("ButtonActionType_RESTORE", "ic_action_undo.png", ButtonActionSortOrder.RESTORE);
                    break;
                case ButtonActionType.REOPEN:
                    SetButton("ButtonActionType_REOPEN", "ic_action_undo.png", ButtonActionSortOrder.REOPEN);
                    break;
                case ButtonActionType.EXCEPTION:
                    SetButton("RoutingStatus_EXCEPTION", "exception.png", ButtonActionSortOrder.EXCEPTION);
                    break;
                case ButtonActionType.PAUSE:
                    SetButton("ButtonActionType_PAUSE", "ic_action_time.png", ButtonActionSortOrder.PAUSE);
                    break;
                case ButtonActionType.RESUME:
                    SetButton("ButtonActionType_RESUME", "ic_action_time.png", ButtonActionSortOrder.RESUME);
                    break;
                case ButtonActionType.STARTTRIP:
                    SetButton("StopListToolbar_StartTrip", "Truck.png", ButtonActionSortOrder.STARTTRIP);
                    break;
                case ButtonActionType.ADJUST:
                    SetButton("ButtonActionType_ADJUST", "adjust_item.png", ButtonActionSortOrder.ADJUST);
                    break;
                case ButtonActionType.PARTIAL_CREDIT:
                    SetButton("ButtonActionType_PARTIAL_CREDIT", "adjust_item.png", ButtonActionSortOrder.PARTIAL_CREDIT);
                    break;
                case ButtonActionType.BREAK_PALLET:
                    SetButton("ButtonActionType_BREAK_PALLET", "Pallet.png", ButtonActionSortOrder.BREAK_PALLET);
                    break;
                case ButtonActionType.CLOSE:
                    SetButton("ButtonActionType_CLOSE", "close_item.png", ButtonActionSortOrder.CLOSE);
                    break;
                case ButtonActionType.VOID:
                    SetButton("ButtonActionType_VOID", "action_void.png", ButtonActionSortOrder.VOID);
                    break;
                case ButtonActionType.RECEIPT:
                    SetButton("ButtonActionType_RECEIPT", "receipt.png", ButtonActionSortOrder.RECEIPT);
                    break;
                case ButtonActionType.REVISIT:
                    SetButton("ButtonActionType_REVISIT", "Revisit.png", ButtonActionSortOrder.REVISIT);
                    break;
                case ButtonActionType.ADD_ITEM:
                    SetButton("ButtonActionType_ADD_ITEM", "FD_Add.png", ButtonActionSortOrder.ADD_ITEM);
                    break;
                // Message types look up their text here and pass the finished string on. Caption,
                // image and sort order are not assigned, so SortOrder keeps the bindable
                // property's default.
                case ButtonActionType.TRIP_NOT_STARTED_MESSAGE:
                    SetButton(Localization.GetString("Common_TripNotStarted", false));
                    break;
                case ButtonActionType.HOME_DEPOT_NOT_COMPLETE_MESSAGE:
                    SetButton(Localization.GetString("Common_StartDepotNotComplete", false));
                    break;
                case ButtonActionType.NOT_AT_THIS_STOP_MESSAGE:
                    SetButton(Localization.GetString("Common_NotAtThisStop", false));
                    break;
                case ButtonActionType.PICKUP_DEPENDENCIES_MESSAGE:
                    SetButton(Localization.GetString("Common_PickUpAllDependencies", false));
                    break;
                case ButtonActionType.COMPLETE_STATUS_MESSAGE:
                    SetButton(Localization.GetString("CompleteStopMessage", false));
                    break;
                case ButtonActionType.CANNOTVOIDSTOPMESSAGE:
                    SetButton(Localization.GetString("Common_CannotVoidStop", false));
                    break;
                case ButtonActionType.ACCEPT:
                    SetButton("ButtonActionType_ACCEPT", "ic_action_accept.png", ButtonActionSortOrder.ACCEPT);
                    break;
                case ButtonActionType.REJECT:
                    SetButton("ButtonActionType_REJECT", "action_void.png", ButtonActionSortOrder.REJECT);
                    break;
                case ButtonActionType.CONFIRM_NOTI:
                    SetButton("ButtonActionType_CONFIRM", "ic_action_accept.png", ButtonActionSortOrder.CONFIRM_NOTI);
                    break;
                case ButtonActionType.ITEM_COMPLETED_MESSAGE:
                    SetButton(Localization.GetString("CompleteItemMessage", false));
                    break;
                case ButtonActionType.BEGIN_REQUIRED_MESSAGE:
                    SetButton(Localization.GetString("Common_BeginRequired", false));
                    break;
                case ButtonActionType.MOVE_DOWN:
                    SetButton("ButtonActionType_MOVE_DOWN", "ic_down.png", ButtonActionSortOrder.MOVE_DOWN);
                    break;
                case ButtonActionType.MOVE_UP:
                    SetButton("ButtonActionType_MOVE_UP", "ic_up.png", ButtonActionSortOrder.MOVE_UP);
                    break;
                case ButtonActionType.ADD_TO_UNLOAD_CART:
                    SetButton("ButtonActionType_ADD_TO_UNLOAD_CART", "FD_Add.png", ButtonActionSortOrder.ADD_TO_UNLOAD_CART);
                    break;
                case ButtonActionType.ADD_TO_LOAD_CART:
                    SetButton("ButtonActionType_ADD_TO_LOAD_CART", "FD_Add.png", ButtonActionSortOrder.ADD_TO_LOAD_CART);
                    break;
                case ButtonActionType.REVIEW_FORMS:
                    SetButton("ButtonActionType_REVIEW_FORMS", "receipt.png", ButtonActionSortOrder.REVIEW_FORMS);
                    break;
                case ButtonActionType.RESUME_DRAFT:
                    SetButton("ButtonActionType_RESUME_DRAFT", "FieldData.png", ButtonActionSortOrder.RESUME_DRAFT);
                    break;
                case ButtonActionType.DISCARD_DRAFT:
                    SetButton("ButtonActionType_DISCARD_DRAFT", "FD_Remove.png", ButtonActionSortOrder.DISCARD_DRAFT);
                    break;
                case ButtonActionType.CONTINUE:
                    SetButton("ButtonActionType_CONTINUE", "ic_action_forward.png", ButtonActionSortOrder.CONTINUE);
                    break;
                // An unlisted type still gets a visible button with the generic unknown caption,
                // the question-mark image and the FIRST sort position. ActionType keeps the
                // unlisted value stored above.
                default:
                    SetButton("Common_Unknown", "Question.png", ButtonActionSortOrder.FIRST);
                    break;
                }
            }
        #endregion

        #region helpers

        /// <summary>
        /// Converts the enum sort position to its integer value and forwards it, so both
        /// constructors end in the same overload.
        /// </summary>
        private void SetButton(string textRscId, string imageSource, ButtonActionSortOrder sortOrder)
        {
            SetButton(textRscId, imageSource, (int)sortOrder);
        }

        /// <summary>
        /// Looks up the caption key through the localization service, with false as the second
        /// argument. It then stores the caption, image name and sort order, and each assignment
        /// goes through SetValue.
        /// </summary>
        private void SetButton(string textRscId, string imageSource, int sortOrder)
        {
            this.ActionButtonText = Localization.GetString(textRscId, false);
            this.ImageSource = imageSource;
            this.SortOrder = sortOrder;
        }

        /// <summary>
        /// Unlike the other overloads, it takes an already localized string and marks the entry as
        /// a toast. ActionButtonText, ImageSource and SortOrder are left untouched.
        /// </summary>
        private void SetButton(string message)
        {
            this.MessageText = message;
            this.IsToast = true;
        }

        #endregion
    }
}
