/*
 * Base view model for the vehicle safety check screens. It resolves the inspection, database,
 * poll, login and UI services once per instance. It derives labels and flags from the inspection
 * service's current VehicleSafetyCheckState. A reusable cancellation source tracks a pending sync,
 * and SetBusy and the timeout path cancel it before anything else. ResetInspectionRecord asks for
 * confirmation before resetting the current record.
 */
using System;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Scanning.Interfaces;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Persistence.Dvir.Interfaces;
using Ralbebex.Mobile.Persistence.Interfaces;
using Ralbebex.Mobile.Ui.Core;
using Ralbebex.Mobile.Ui.Dvir.Helpers;
using Ralbebex.Mobile.Ui.Dvir.Views;
using Ralbebex.Mobile.UiControls.Models;
using Xamarin.Forms;
using Ralbebex.Mobile.Core.Enums;
using Unity;

namespace Ralbebex.Mobile.Ui.Dvir.ViewModels
{
    public class DvscViewModel : XScannableViewModel
    {
        protected int TimeOutPeriodMilliSeconds { get; } = 5000;

        protected IImageServerMediaDBService MediaDBService { get; } = Resolver.Resolve<IImageServerMediaDBService>();
        protected IInspectionService InspectionService { get; } = Resolver.Resolve<IInspectionService>();
        protected IDvirDatabaseService DatabaseService { get; } = Resolver.Resolve<IDvirDatabaseService>();
        protected IDvirPollService DvirPollService { get; } = Resolver.Resolve<IDvirPollService>();
        protected ILoginService LoginService { get; } = Resolver.Resolve<ILoginService>();
        protected IDvscUiService DvscUiService { get; } = Resolver.Resolve<IDvscUiService>();
        protected NetworkUtil NetworkUtil { get; } = new NetworkUtil();
        protected AssetStateUtil AssetStateUtil { get; } = new AssetStateUtil();
        /// <summary>
        /// This is re-read from InspectionService on every access, so it reflects whatever record
        /// the service returns at that moment rather than one captured at construction.
        /// </summary>
        protected InspectionRecord CurrentInspectionRecord => InspectionService.GetCurrentInspectionRecord();

        public AlertDialog AlertDialog { get; } = new AlertDialog();

        public VehicleSafetyCheckState VehicleSafetyCheckState => InspectionService.VehicleSafetyCheckState;

        protected ReusableCancellationTokenSource SyncCancelTokenSource { get; } = new ReusableCancellationTokenSource();

        /// <summary>
        /// True for every state except Normal and MidtripDVSINormal. For example, Informal or
        /// MidtripDVSIWOD gives true, while Normal gives false.
        /// </summary>
        public bool CanProceedWithUnsafeAssets => VehicleSafetyCheckState != VehicleSafetyCheckState.Normal &&
                                                  VehicleSafetyCheckState != VehicleSafetyCheckState.MidtripDVSINormal;

        /// <summary>
        /// Only the two mid-trip states count here. MidtripDVSIWOD is both mid-trip and allowed to
        /// proceed with unsafe assets.
        /// </summary>
        public bool IsMidTripInProgress => VehicleSafetyCheckState == VehicleSafetyCheckState.MidtripDVSINormal
                                           || VehicleSafetyCheckState == VehicleSafetyCheckState.MidtripDVSIWOD;

        public string CurrentInspectionRecordInspectionTypeString
        {
            get
            {
                var a = "";
                // Empty and Normal read as pre-trip, and the optional-start, mid-trip and informal
                // states read as post-trip. Any other state matches no case and returns the empty
                // string set above.
                switch (VehicleSafetyCheckState)
                {
                    case VehicleSafetyCheckState.Empty:
                    case VehicleSafetyCheckState.Normal:
                        a = Localization.GetString("Common_PreTrip");
                        break;

                    case VehicleSafetyCheckState.OptionalStart:
                    case VehicleSafetyCheckState.MidtripDVSINormal:
                    case VehicleSafetyCheckState.MidtripDVSIWOD:
                    case VehicleSafetyCheckState.Informal:
                        a = Localization.GetString("Common_PostTrip");
                        break;
                }
                return a;
            }
        }

        /// <summary>
        /// Defaults to None; SafetyCheckOptionalStartViewModel overrides it with NewInformal.
        /// </summary>
        public virtual ModelEnums.GPSState GPSActionForScreen => ModelEnums.GPSState.None;

        public virtual string OffText { get { return Localization.GetString("Common_No"); } }
        public virtual string OnText { get { return Localization.GetString("Common_Yes"); } }

        public double MemoHeight { get { return 100; } }

        public void CancelPendingSync()
        {
            // The source is released and the cancellation logged only when Cancel returns true, so
            // calling this with nothing pending changes nothing here.
            if (SyncCancelTokenSource.Cancel())
            {
                SyncCancelTokenSource.Release();
                Logger.Information("DVSC -- cancel pending sync");
            }
        }

        public override void SetBusy(bool isBusy, string busyTitle = null, bool cancelable = false, Action cancelAction = null)
        {
            // Cancelling comes before delegating to the base, so turning busy either on or off
            // abandons any in-flight sync.
            CancelPendingSync();
            base.SetBusy(isBusy, busyTitle, cancelable, cancelAction);
        }

        /// <summary>
        /// The ok callback runs only after the reset has been awaited and the errors cleared. The
        /// cancel callback is handed to the dialog unchanged.
        /// </summary>
        public void ResetInspectionRecord(Action ok = null, Action cancel = null)
        {
            new ConfirmationDialog
            {
                Message = "Common_CancelSafetyCheckMessage",
                OnOk = async delegate
                {
                    await InspectionService.ResetCurrentInspectionRecord();
                    ClearErrors();

                    ok?.Invoke();
                },
                OnCancel = cancel
            }.Show();
        }

        protected void TimeOutAction()
        {
            // This cancels explicitly and then clears busy, which passes through the SetBusy
            // override as well.
            CancelPendingSync();
            SetBusy(false);
        }
    }
}
