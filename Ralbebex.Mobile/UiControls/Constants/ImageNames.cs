using System;
using System.Collections.Generic;

namespace Ralbebex.Mobile.UiControls.Constants
{
    /// <summary>
    /// Contains constant values for image names.
    /// </summary>
    public class ImageNames
    {

        #region Application Images
        /// <summary>
        /// The application icon
        /// </summary>
        public const string ApplicationIcon = "AppIcon.png";

        /// <summary>
        /// The blank icon
        /// </summary>
        public const string BlankIcon = "BlankImage.png";

        /// <summary>
        /// The unknown reason or image
        /// </summary>
        public const string Unknown = "Question.png";

        #endregion

        #region MainMenu buttons
        /// <summary>
        /// The main menu button images all share the "MainMenu_" prefix, and each value is a file
        /// name that must match a bundled image resource exactly. Changing a value here without
        /// renaming the asset leaves the button without its image, with no error at compile time.
        /// </summary>
        public const string MainMenuActivate = "MainMenu_Activate.png";
        /// <summary>
        /// The value is used as a file name, so adding a suffix or changing the case breaks the
        /// lookup on platforms whose resource names are case-sensitive.
        /// </summary>
        public const string MainMenuVerifyPhoneNumber = "MainMenu_VerifyPhoneNumber.png";
        public const string MainMenuLogin = "MainMenu_Login.png";
        public const string MainMenuGps = "MainMenu_Gps.png";
        public const string MainMenuComm = "MainMenu_Comm.png";
        public const string MainMenuAbout = "MainMenu_About.png";
        /// <summary>
        /// MainMenuDotts maps to "MainMenu_Dotts.png". The constant name and the file stem match,
        /// as they do for the other main menu entries, so keep them matched if either changes.
        /// </summary>
        public const string MainMenuDotts = "MainMenu_Dotts.png";
        /// <summary>
        /// Unlike most constants in this class, the main menu entries carry no summary. Their names
        /// follow the file stems one to one.
        /// </summary>
        public const string MainMenuRoute = "MainMenu_Route.png";

        #endregion

        #region Generic Operational Images
        /// <summary>
        /// add item cancel
        /// </summary>
        public const string Cancel = "ic_action_cancel.png";

        /// <summary>
        /// undo action
        /// </summary>
        public const string Undo = "ic_action_undo.png";

        /// <summary>
        /// forward continuation
        /// </summary>
        public const string Forward = "ic_action_forward.png";

        /// <summary>
        /// event
        /// </summary>
        public const string Event = "ic_action_event.png";

        /// <summary>
        /// warning
        /// </summary>
        public const string Warning = "ic_action_warning.png";

        /// <summary>
        /// The previous
        /// </summary>
        public const string Previous = "Previous.png";

        /// <summary>
        /// The next
        /// </summary>
        public const string Next = "Next.png";

        #endregion

        #region Stop Status Images
        /// <summary>
        /// The stop skip
        /// </summary>
        public const string Skipped = "stop_skip.png";

        /// <summary>
        /// The stop missed
        /// </summary>
        public const string Missed = "stop_missed.png";

        /// <summary>
        /// The stop arrived
        /// </summary>
        public const string Arrived = "stop_arrived.png";

        /// <summary>
        /// The stop enroute
        /// </summary>
        public const string Enroute = "stop_enroute.png";
        #endregion

        #region Dott Operational Images
        /// <summary>
        /// The return
        /// </summary>
        public const string Revisit = "Revisit.png";

        /// <summary>
        /// The void
        /// </summary>
        public const string Void = "action_void.png";

        /// <summary>
        /// The receipt
        /// </summary>
        public const string Receipt = "receipt.png";

        /// <summary>
        /// The continue
        /// </summary>
        public const string Continue = "ic_action_forward.png";
        #endregion
        #region Checkmark Images
        /// <summary>
        /// The check mark yes
        /// </summary>
        public const string CheckMarkYes = "checkmark.png";

        /// <summary>
        /// The check mark no
        /// </summary>
        public const string CheckMarkNo = "crossmark.png";

        /// <summary>
        /// The check box
        /// </summary>
        public const string CheckBox = "icon_checkbox.png";

        /// <summary>
        /// The check box unchecked
        /// </summary>
        public const string CheckBoxUnchecked = "icon_checkbox_unchecked.png";

        /// <summary>
        /// The check box disabled
        /// </summary>
        public const string CheckBoxDisabled = "icon_checkbox_disabled.png";

        /// <summary>
        /// The check box unchecked disabled
        /// </summary>
        public const string CheckBoxUncheckedDisabled = "icon_checkbox_unchecked_disabled.png";
        #endregion


        #region Status Bar Images
        /// <summary>
        /// The comm device
        /// </summary>
        public const string CommDevice = "SendingDevice.png";

        /// <summary>
        /// The comm message
        /// </summary>
        public const string CommMessage = "Comm_Message.png";

        /// <summary>
        /// The icon time
        /// </summary>
        public const string IconTime = "ic_action_time.png";

        /// <summary>
        /// The phone call
        /// </summary>
        public const  string PhoneCall = "Phone_call.png";

        /// <summary>
        /// The scan image
        /// </summary>
        public const string ScanImage = "Scan.png";

        /// <summary>
        /// The scan bt image
        /// </summary>
        public const string ScanBtImage = "ScanBlueWL.png";


        /// <summary>
        /// The route
        /// </summary>
        public const string Route = "Revisit.png";

        #endregion

        #region Edit Images
        /// <summary>
        /// The search
        /// </summary>
        public const string Search = "action_search.png";

        /// <summary>
        /// The done / included / checked.
        /// </summary>
        public const string Done = "ic_action_accept.png";


        /// <summary>
        /// The edit
        /// </summary>
        public const string Edit = "FD_Sign";

        /// <summary>
        /// The remove
        /// </summary>
        public const string Remove = "FD_Remove.png";

        #endregion

        #region Depot Images
        /// <summary>
        /// The depot
        /// </summary>
        public const string Depot = "Depot.png";

        /// <summary>
        /// The depot start
        /// </summary>
        public const string DepotStart = "Depot_start.png";

        /// <summary>
        /// The depot end
        /// </summary>
        public const string DepotEnd = "Depot_end.png";

        /// <summary>
        /// The depot recharge
        /// </summary>
        public const string DepotRecharge = "Depot_recharge.png";

        /// <summary>
        /// The new depot recharge
        /// </summary>
        public const string NewAdded_DepotRecharge = "Depot_recharge_added.png";

        /// <summary>
        /// The deleted depot recharge
        /// </summary>
        public const string Deleted_DepotRecharge = "Depot_recharge_deleted.png";
        /// <summary>
        /// The depot solid
        /// </summary>
        public const string DepotSolid = "DepotSolid.png";
        /// <summary>
        /// The depot solid checked
        /// </summary>
        public const string DepotSolidChecked = "DepotSolid_checked.png";


        #endregion

        #region Stop Images
        /// <summary>
        /// The stop
        /// </summary>
        public const string Stop = "Stop.png";

        /// <summary>
        /// The stop checked
        /// </summary>
        public const string Stop_Checked = "Stop_checked.png";

        #endregion

        #region Vehicle Images
        /// <summary>
        /// The vehicle
        /// </summary>
        public const string Vehicle = "Truck.png";

        #endregion

        #region Item Images
        /// <summary>
        /// The item
        /// </summary>
        public const string Item = "Box.png";

        /// <summary>
        /// The empty job
        /// </summary>
        public const string EmptyJob = "BoxPlus.png";

        #endregion

        #region Pallet Images
        /// <summary>
        /// The pallet
        /// </summary>
        public const string Pallet = "Pallet.png";
        /// <summary>
        /// The pallet checked
        /// </summary>
        public const string Pallet_Checked = "Pallet_checked.png";

        /// <summary>
        /// The pallet broken
        /// </summary>
        public const string PalletBroken = "Pallet_broken.png";

        /// <summary>
        /// The pallet scan
        /// </summary>
        public const string PalletScan = "Pallet_scan.png";

        #endregion

        #region Reason Images
        /// <summary>
        /// The reason
        /// </summary>
        public const string Reason = "Question.png";

        #endregion

        #region Actions
        /// <summary>
        /// The add
        /// </summary>
        public const string Add = "FD_Add.png";

        /// <summary>
        /// The add stop
        /// </summary>
        public const string Add_Stop = "Stop_add.png";
        /// <summary>
        /// The new added stop
        /// </summary>
        public const string NewAdded_Stop = "Stop_Added.png";

        /// <summary>
        /// The stop moved up
        /// </summary>
        public const string MovedUp_Stop = "Stop_Moved_Up.png";

        /// <summary>
        /// The stop moved down
        /// </summary>
        public const string MovedDown_Stop = "Stop_Moved_Down.png";
        /// <summary>
        /// The unspecified delete action
        /// </summary>
        public const string Deleted_Stop = "Deleted.png";
        /// <summary>
        /// The list
        /// </summary>
        public const string List = "List.png";

        /// <summary>
        /// The item count
        /// </summary>
        public const string ItemCount = "ItemCount.png";

        /// <summary>
        /// The camera
        /// </summary>
        public const string Camera = "FD_Camera.png";

        /// <summary>
        /// The camera plus
        /// </summary>
        public const string CameraPlus = "FD_Camera.png";

        /// <summary>
        /// The gear
        /// </summary>
        public const string Gear = "Gear.png";
        /// <summary>
        /// The plus gear
        /// </summary>
        public const string PlusGear = "Gear_plus.png";


        /// <summary>
        /// The signature
        /// </summary>
        public const string Signature = "FD_Sign.png";

        /// <summary>
        /// The dashed forward
        /// </summary>
        public const string DashedForward = "Field_Indicator.png";
        /// <summary>
        /// The no signature
        /// </summary>
        public const string NoSignature = "NoSignature.png";

        /// <summary>
        /// The transfer
        /// </summary>
        public const string Transfer = "Transfer.png";

        /// <summary>
        /// The timer
        /// </summary>
        public const string Timer = "Timer.png";

        /// <summary>
        /// The arrow up
        /// </summary>
        public const string ArrowUp = "ic_up.png";

        /// <summary>
        /// The arrow down
        /// </summary>
        public const string ArrowDown = "ic_down.png";

        /// <summary>
        /// The start trip
        /// </summary>
        public const string StartTrip = "Truck.png";

        /// <summary>
        /// The end trip
        /// </summary>
        public const string EndTrip = "TruckEmpty.png";

        /// <summary>
        /// The arrive arrow
        /// </summary>
        public const string ArriveArrow = "BlueRightArrow.png";

        /// <summary>
        /// The depart arrow
        /// </summary>
        public const string DepartArrow = "BlueLeftArrow.png";

        /// <summary>
        /// The icon exclamation mark
        /// </summary>
        public const string IconExclamationMark = "ic_action_error.png";

        /// <summary>
        /// The adjust item
        /// </summary>
        public const string AdjustItem = "adjust_item.png";

        /// <summary>
        /// The close item
        /// </summary>
        public const string CloseItem = "close_item.png";
        /// <summary>
        /// The exception
        /// </summary>
        public const string Exception = "exception.png";

        /// <summary>
        /// The select all
        /// </summary>
        public const string SelectAll = "ic_action_select_all.png";

        /// <summary>
        /// The group stops image
        /// </summary>
        public const string GroupStops = "ic_action_select_all.png";

        /// <summary>
        /// The accept
        /// </summary>
        public const string Accept = "ic_action_accept.png";

        /// <summary>
        /// The reject
        /// </summary>
        public const string Reject = "action_void.png";

        /// <summary>
        /// The geotab drive logo icon
        /// </summary>
        public const string GeotabDriveLogo = "geotab_grey_small.png";
        #endregion

        #region Asset Images

        /// <summary>
        /// The asset truck
        /// </summary>
        public const string AssetTruck = "asset_tractor.png";

        #endregion

        #region Job Elements

        #region items in a job

        /// <summary>
        /// The pickup item
        /// </summary>
        public const string PickupItem = "Pickup.png";

        /// <summary>
        /// The list of items in a job
        /// </summary>
        public const string ItemsInJob = "ItemsInJob.png";

        /// <summary>
        /// The delivery item
        /// </summary>
        public const string DeliveryItem = "Delivery.png";
        
        /// <summary>
        /// The completed item
        /// </summary>
        public const string DeliveryChecked = "Delivery_checked.png";

        /// <summary>
        /// The pickup item scan
        /// </summary>
        public const string PickupItemScan = "Pickup_scan.png";

        /// <summary>
        /// The delivery item scan
        /// </summary>
        public const string DeliveryItemScan = "Delivery_scan.png";

        /// <summary>
        /// The cart load
        /// </summary>
        public const string CartLoad = "Cart_load.png";

        /// <summary>
        /// The cart unload
        /// </summary>
        public const string CartUnload = "Cart_unload.png";


        #endregion

        #region jobs in a route

        /// <summary>
        /// The job delivery
        /// </summary>
        public const string JobDelivery = "Job_delivery.png";

        /// <summary>
        /// The job checked item
        /// </summary>
        public const string JobCheckedItem = "Job_checked_item.png";

        /// <summary>
        /// The job pickup
        /// </summary>
        public const string JobPickup = "Job_pickup.png";

        /// <summary>
        /// The job de pickup
        /// </summary>
        public const string JobDePickup = "DoubleEndedPickup.png";
        /// <summary>
        /// The de delivery
        /// </summary>
        public const string JobDedelivery = "DoubleEndedDelivery.png";

        /// <summary>
        /// The pickup stop
        /// </summary>
        public const string JobMtPickup = "MultitaskPickup.png";

        /// <summary>
        /// The delivery stop
        /// </summary>
        public const string JobMtDelivery = "MultitaskDelivery.png";
        /// <summary>
        /// The double ended pickup plus job
        /// </summary>
        public const string DoubleEndedPickupPlusJob = "DoubleEndedPickupPlus.png";
        /// <summary>
        /// The double ended delivery plus job
        /// </summary>
        public const string DoubleEndedDeliveryPlusJob = "DoubleEndedDeliveryPlus.png";
        /// <summary>
        /// The multitask pickup plus job
        /// </summary>
        public const string MultitaskPickupPlusJob = "MultitaskPickupPlus.png";
        /// <summary>
        /// The multitask delivery plus job
        /// </summary>
        public const string MultitaskDeliveryPlusJob = "MultitaskDeliveryPlus.png";

        /// <summary>
        /// The generic button
        /// </summary>
        public const string GenericButton = "GenericButton.png";
        #endregion
        #endregion

        #region Stop Resources


        /// <summary>
        /// The job de delivery item
        /// </summary>
        public const string JobDedeliveryItem = "Job_de_delivery_item.png";

        /// <summary>
        /// The job de pickup item
        /// </summary>
        public const string JobDePickupItem = "Job_de_pickup_item.png";

        /// <summary>
        /// the job delivery item
        /// </summary>
        public const string JobDeliveryItem = "Job_delivery_item.png";

        /// <summary>
        /// The job mt pickup item
        /// </summary>
        public const string JobMtPickupItem = "Job_mt_pickup_item.png";

        /// <summary>
        /// The job mt delivery item
        /// </summary>
        public const string JobMtDeliveryItem = "Job_mt_delivery_item.png";

        /// <summary>
        /// the job pickup item
        /// </summary>
        public const string JobPickupItem = "Job_pickup_item.png";

        #endregion
        #region General

        /// <summary>
        /// The disclosure indicator
        /// </summary>
        public const string DisclosureIndicator = "Disclosure.png";

        /// <summary>
        /// The field data indicator
        /// </summary>
        public const string FieldDataIndicator = "FieldData.png";

        /// <summary>
        /// The link
        /// </summary>
        public const string Link = "Link.png";

        /// <summary>
        /// The map icon
        /// </summary>
        public const string MapIcon = "map_icon.png";

        /// <summary>
        /// The map pending stop
        /// </summary>
        public const string MapPendingStop = "Map_Stop_Pending.png";
        /// <summary>
        /// The completed stop
        /// </summary>
        public const string MapCompletedStop = "Map_Stop_Completed.png";
        /// <summary>
        /// The arrived stop
        /// </summary>
        public const string MapArrivedStop = "Map_Stop_Arrived.png";
        /// <summary>
        /// The enroute stop
        /// </summary>
        public const string MapEnrouteStop = "Map_Stop_Enroute.png";
        /// <summary>
        /// The missed stop
        /// </summary>
        public const string MapMissedStop = "Map_Stop_Missed.png";
        /// <summary>
        /// The skipped stop
        /// </summary>
        public const string MapSkippedStop = "Map_Stop_Skipped.png";

        /// <summary>
        /// The map stop multiple
        /// </summary>
        public const string MapStopMultiple = "Map_Stop_Multiple.png";

        /// <summary>
        /// The fit route
        /// </summary>
        public const string FitRoute = "fit_route.png";

        /// <summary>
        /// The help
        /// </summary>
        public const string Help = "help.png";

        /// <summary>
        /// The map stop arrived
        /// </summary>
        public const string MapStopArrived = "stop_arrived.png";

        /// <summary>
        /// The map pending path
        /// </summary>
        public const string MapPendingPath = "pending_path.png";

        /// <summary>
        /// The map actual path
        /// </summary>
        public const string MapActualPath = "actual_path.png";

        /// <summary>
        /// The map serviced path
        /// </summary>
        public const string MapServicedPath = "serviced_path.png";
        #endregion
    }
}
