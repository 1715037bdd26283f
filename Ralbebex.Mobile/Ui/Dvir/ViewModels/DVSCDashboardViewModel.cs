/*
 * Builds the dashboard's menu list from device activation, sync state, login state and application
 * mode, and keeps an asset summary list and driver info bindings beside it. UpdateItems builds a
 * fresh collection each time, merges it into the bound Items through SetNewItems, then reloads the
 * asset list from the inspection service. Handlers marked with SubscribesTo react to sync, login,
 * logout and time reset events: they post work to the main thread, set busy state and call
 * UpdateItems again. IsLoggedIn is the shared state. UpdateItems reads it from a login service
 * unless told to keep it, and the login and logout paths set it directly before refreshing.
 * CreateToolBarItems assembles the toolbar popup, with options that depend on activation and
 * platform.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Collections;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Dvir.Events;
using Ralbebex.Mobile.UiControls.Models;
using Ralbebex.Mobile.Ui.Dvir.Models;
using Ralbebex.Mobile.Ui.Dvir.Views;
using Xamarin.Forms;
using Ralbebex.Mobile.Dvir.Model.Models;
using Unity;

namespace Ralbebex.Mobile.Ui.Dvir.ViewModels
{
    public class DVSCDashboardViewModel : DvscViewModel
    {
        #region Properties

        /// <summary>
        /// Backing list bound by the view; SetNewItems usually edits it in place instead of
        /// replacing it.
        /// </summary>
        private XListTierModelCollection items = new XListTierModelCollection();
        public System.Action<GARVEVEX.Foundation.Ui.Controls.Models.XImageListItem> ItemSelected { get; set; }

        /// <summary>
        /// Set to ShowBusyFinalizeSync when a FinalizeSync event arrives while this page is not
        /// current.
        /// </summary>
        public System.Action OnAppearingAction { get; set; }

        public XListTierModelCollection Items
        {
            get => this.items;

            set
            {
                this.items = value;
                this.OnPropertyChanged(nameof(this.Items));
            }
        }

        public bool SkipLoginNavigation { get; set; }
        public bool IsLoggedIn { get; private set; }

        /// <summary>
        /// True only when the safety check state is not Empty and at least one last inspection
        /// record exists; the records task is waited on synchronously through Result.
        /// </summary>
        public bool IsSummaryAvailable =>
            InspectionService.VehicleSafetyCheckState != VehicleSafetyCheckState.Empty &&
            InspectionService.GetAllLastInspectionRecords().Result.Count() > 0;

        /// <summary>
        /// True for any of the three in-progress states, and only when at least one last inspection
        /// record exists; it switches the summary item to its mid-trip wording.
        /// </summary>
        public bool IsReadyForMidTrip =>
            (InspectionService.VehicleSafetyCheckState == VehicleSafetyCheckState.InProgressPreTrip
             || InspectionService.VehicleSafetyCheckState == VehicleSafetyCheckState.InProgressMidTrip
             || InspectionService.VehicleSafetyCheckState == VehicleSafetyCheckState.InProgressPostTrip) &&
            InspectionService.GetAllLastInspectionRecords().Result.Count() > 0;        

        #endregion Properties

        /// <summary>
        /// Update list view items
        /// </summary>
        public async Task UpdateItems(bool logoutOverride = false)
        {
            // Passing true keeps the IsLoggedIn value the caller already set, as the logout button
            // path does right after setting it to false, instead of reading it again from a login
            // service.
            if (!logoutOverride)
            {
                // Demo mode reads ILoginService; every other mode reads IAlternateLoginService.
                IsLoggedIn = Config.IsDemoMode
                    ? Resolver.Resolve<ILoginService>().IsLoggedIn
                    : Resolver.Resolve<IAlternateLoginService>().IsLoggedIn;
            }

            var isSynced = Resolver.Resolve<ISyncService>().IsSynced;
            var appMode = Config.ApplicationInfo.ApplicationMode;
            var newItems = new XListTierModelCollection();
            var isActivationItemAdded = false;
            // An unactivated device gets the Activate item first, and isActivationItemAdded then
            // holds back the Login item unless the device is synced.
            if (!Container.Resolve<IActivationService>().IsDeviceActivated())
            {
                Logger.Information("Adding listview item - Dvsc Dashboard, {0}",
                    Localization.GetString("Dashboard_Activate"));
                AddItem(newItems, new XListTierModel
                {
                    Image = "MainMenu_Activate.png",
                    Text = "Dashboard_Activate",
                    DetailText = "Dashboard_ActivateSub",
                    OnItemSelected = () =>
                    {
                        return DvscUiService.NavigateToActivation();
                    }
                });
                isActivationItemAdded = true;
            }
            // Since && binds tighter than ||, Login appears when not logged in and not in demo
            // mode, and either synced or without an Activate item. Example: unactivated, unsynced,
            // logged out, normal mode gives only Activate; the same device once synced gives
            // Activate and Login.
            if (isSynced && !IsLoggedIn && appMode != ApplicationMode.DemoMode || 
                !IsLoggedIn && appMode != ApplicationMode.DemoMode && !isActivationItemAdded)
			{
				Logger.Information("Adding listview item - Dashboard, {0}", Localization.GetString("Dashboard_Login"));
                AddItem(
                    newItems,
                    new XListTierModel
                    {
                        Image = "MainMenu_Activate.png",
                        Text = "Dashboard_Login",
                        DetailText = "Dashboard_LoginSub",
                        OnItemSelected = OnLogin
                    });
			}

			if (isSynced && IsLoggedIn && appMode != ApplicationMode.InspectOnly)
			{
                Logger.Information("Adding listview item - Dashboard, {0}", Localization.GetString("Dashboard_InintialInspection"));
				string text = "Dashboard_InintialInspectionSub";
                // When a current inspection type string exists, the detail text names that type
                // instead of using the generic subtitle.
                if (!string.IsNullOrEmpty(CurrentInspectionRecordInspectionTypeString))
                {
                    text = Localization.Format("Dashboard_InintialInspectionSubType", CurrentInspectionRecordInspectionTypeString);
                }

			    AddItem(newItems, new XListTierModel
                {
                    Image = "asset_tractor.png",
                    Text = "Dashboard_SafetyCheck",
                    DetailText = text,
                    OnItemSelected = OnInitialInspection
                });
            }

			// Uses the same condition as the safety check block, so both items appear together
			// after sync and login outside InspectOnly mode.
			if (isSynced && IsLoggedIn && appMode != ApplicationMode.InspectOnly)
			{
				Logger.Information("Adding listview item - Dashboard, {0}", Localization.GetString("Dashboard_ViewSummary"));
				AddItem(
					newItems,
					new XListTierModel
					{
						Image = "asset_tractor.png",
						Text = IsReadyForMidTrip ? "Dashboard_ViewMidTripSummary" : "Dashboard_ViewSummary",
						DetailText = IsSummaryAvailable ? IsReadyForMidTrip ? "Dashboard_ViewMidTripSummarySub" : "Dashboard_ViewSummarySub" : "Dashboard_ViewSummarySubNone",
						OnItemSelected = OnViewInspectionSummary
					});
			}
            SetNewItems(newItems);
            // Clears the busy state callers raised before refreshing; LoadAssetSummaryList clears
            // it again when it finishes.
            SetBusy(false);
			this.OnPropertyChanged(nameof(this.Items));

            Logger.Information("Update listview items finished - Dashboard");

            // The asset list loads after the menu is published, so the menu is visible while forms
            // are fetched.
            await this.LoadAssetSummaryList();
        }

        private void AddItem(XListTierModelCollection items, XListTierModel item)
        {
            // Null items are skipped, so the list holds no null entries.
            if (item != null)
            {
                Logger.Information("Adding DVSC item: " + item.TextResourceId);
                items.Add(item);
            }
        }

        /// <summary>
        /// Combines a localized network label with an available or not-available word according to
        /// the platform's connection check.
        /// </summary>
        public string GetNetworkInfoLabel()
        {
            var networkIsConnected = Resolver.Resolve<IPlatformSpecificService>().NetworkIsConnected();
            var networkText = Localization.GetString(networkIsConnected ? "Common_Available" : "Common_NotAvailable");
            var networkLabel = Localization.GetString("Communication_Network");
            return Localization.Format("Dashboard_NetworkInfo", networkLabel, networkText);
        }

        private void SetNewItems(XListTierModelCollection newItems)
        {
            // Where OnPlatform(false, true) yields false, existing rows are updated position by
            // position rather than replaced. Example: 4 current rows and 2 new ones give diff 2;
            // the first two rows are overwritten, counter ends at 2, and RemoveAt(2) runs twice to
            // drop the last two.
            if (Items != null && !ExtDevice.OnPlatform(false, true))
            {
                var counter = 0;
                var diff = Items.Count - newItems.Count;
                foreach (var item in newItems)
                {
                    if (counter < Items.Count)
                    {
                        var origItem = Items.ElementAt(counter);
                        origItem.Image = item.Image;
                        // Copies the resource ids from the new item, because that item was built
                        // with resource keys in Text and DetailText.
                        origItem.Text = item.TextResourceId;
                        origItem.DetailText = item.DetailTextResourceId;
                        origItem.IsSelected = item.IsSelected;
                        origItem.IsEnabled = item.IsEnabled;
                        origItem.OnItemSelected = item.OnItemSelected;
                    }
                    else
                    {
                        // When the new list is longer, extra items are appended and diff is
                        // negative, so nothing is removed below.
                        Items.Add(item);
                    }
                    counter++;
                }

                if (diff > 0)
                {
                    for (var i = 0; i < diff; i++)
                    {
                        // Removing at the fixed index counter drops the surplus rows one after
                        // another from the end.
                        Items.RemoveAt(counter);
                    }
                }
            }
            else
            {
                // Other platforms replace the whole contents in one Overwrite call.
                Items.Overwrite(newItems, false);
            }
        }

        #region Asset summary list

        public CustomObservableCollection<AssetSummaryModel> AssetSummaryList { get; } =
            new CustomObservableCollection<AssetSummaryModel>();

        /// <summary>
        /// Shown only when logged in, with at least one asset, and while the safety check is not
        /// Completed.
        /// </summary>
        public bool IsAssetListVisible => IsLoggedIn && AssetSummaryList.Count() > 0 &&
            InspectionService.VehicleSafetyCheckState != VehicleSafetyCheckState.Completed;

        public string AssetListHeading => Localization.GetString("Common_AssetListHeader");

        /// <summary>
        /// Each row is allotted 55 units, so three assets give a frame height of 165.
        /// </summary>
        public int AssetListFrameHeight => AssetSummaryList.Count()*55;

        public bool IsDriverInfoVisible => IsLoggedIn;

        public string DriverNameLine => Localization.GetString("Dashboard_DriverName") + " " +
                                        Config.DeviceInfo.DriverName;

        public string DriverIdLine => Localization.GetString("Dashboard_DriverId") + " " +
                                        Config.DeviceInfo.DriverId;

        /// <summary>
        /// These computed properties have no setters, so their change must be raised here after
        /// login, logout or an asset reload.
        /// </summary>
        public void UpdateViewBindings()
        {
            // force frame/label bindings to update accordingly
            OnPropertyChanged(nameof(DriverNameLine));
            OnPropertyChanged(nameof(DriverIdLine));
            OnPropertyChanged(nameof(IsDriverInfoVisible));
            OnPropertyChanged(nameof(AssetListHeading));
            OnPropertyChanged(nameof(AssetListFrameHeight));
            OnPropertyChanged(nameof(IsAssetListVisible));
        }

        #endregion Asset summary list

        private async Task OnLogin()
        {
            // Sync state is read before OnDeviceActivated is called, so the decision below uses
            // the state from before that call.
            var isSynced = Resolver.Resolve<ISyncService>().IsSynced;
            Resolver.Resolve<ISyncService>().OnDeviceActivated(this, null);
            if (!isSynced)
            {
                AlertDialog.Alert("Login_Fail", "Login_NoConnection");
            }
            else
            {
                await DvscUiService.NavigateToLogin();
            }
        }

        private async Task OnInitialInspection()
        {
            try
            {
                // Empty or Completed starts a pre-trip check; InProgressPreTrip or Summary starts
                // a post-trip check; every other state does nothing.
                switch (InspectionService.VehicleSafetyCheckState)
                {
                    case VehicleSafetyCheckState.Empty:
                    case VehicleSafetyCheckState.Completed:
                        await InspectionService.StartPreTripSafetyCheck();
                        break;
                    case VehicleSafetyCheckState.InProgressPreTrip:
                    case VehicleSafetyCheckState.Summary:
                        await InspectionService.StartPostTripSafetyCheck();
                        break;
                }
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
            }
        }

        private async Task OnViewInspectionSummary()
        {
			// Selecting the summary item does nothing until a summary is available.
			if(IsSummaryAvailable)
				await DvscUiService.NavigateToMidTripSummaryView();
        }

        public async Task LoadAssetSummaryList()
        {
            try
            {
                // Cleared first so that a logged-out user, or a failed fetch, leaves an empty
                // list.
                AssetSummaryList.Clear();

                if (IsLoggedIn)
                {
                    var allMatching = await InspectionService.GetAllTemplateInspectionForms();
                    if (allMatching != null)
                        AssetSummaryList.AddRange(allMatching.OrderBy(f => f.InspectionFormIndex).Select(f => new AssetSummaryModel(f)));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error getting selected assets");
            }
            finally
            {
                // Runs whether or not loading failed, so the busy indicator never stays on after
                // this call.
                SetBusy(false);
            }
        }

	    public void ShowBusyFinalizeSync()
	    {
	        // Posts SetBusy to the main thread so this can run from event handlers and from the
	        // deferred OnAppearingAction.
	        Device.BeginInvokeOnMainThread(() =>
	        {
	            // Set busy
	            SetBusy(true, Localization.GetString("Dashboard_FinalizeSyncBusy"));
	        });
	    }

	    #region Toolbar/nav

	    public void OnLogoutButtonClicked()
        {
            // A background task posts the logout work back to the main thread, so the click
            // returns at once.
            Task.Factory.StartNew(() =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Set busy
                    SetBusy(true, Localization.GetString("Dashboard_Logout"));

                    Resolver.Resolve<ILoginService>().Logout();
                    // Set before the refresh, and UpdateItems is given true so it keeps this value
                    // rather than reading login state again.
                    IsLoggedIn = false;

                    await UpdateItems(true);
                    UpdateViewBindings();
                });
            });
        }

        public void ReactivateDevice()
        {
            try
            {
                Resolver.Resolve<ISettingsService>().ReactivateDevice();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DVSC Reactivate error");
                // Rethrown after logging so the awaited Task.Run in the Reactivate option fails
                // and the navigation after it does not run.
                throw;
            }
        }

        public PopupListDialog CreateToolBarItems()
        {
            var result = new PopupListDialog();
            // Reactivate is offered only on an activated device; it removes the dashboard page and
            // then opens activation.
            if (Resolver.Resolve<IActivationService>().IsDeviceActivated())
            {
                result.AddOption("Dashboard_Reactivate", async () =>
                {
                    await Task.Run(ReactivateDevice);
                    Navigation.RemovePage<DVSCDashboardView>(true);
                    await DvscUiService.NavigateToActivation();
                }, false);
            }
            result.AddOption(Localization.GetString("Dashboard_SendLogs"), () =>
            {
                // Send logs
                ToastAction toast = (id) => new Toast(Localization.GetString(id)).Show();
                Action setAction = () => SetBusy(true, Localization.GetString("Dashboard_ProcessingLogs"));
                Action resetAction = () => SetBusy(false);
                // The three posts queue in order on the main thread: show busy, send logs
                // (reporting through toasts), then clear busy.
                Device.BeginInvokeOnMainThread(setAction);
                Device.BeginInvokeOnMainThread(() => Container.Resolve<IPlatformSpecificService>().SendLogs(toast));
                Device.BeginInvokeOnMainThread(resetAction);
            }, false);
            // Only the third platform action adds the Close App option; the other two add nothing.
            ExtDevice.OnPlatform(
                () => { },
                (Action)null,
                () => result.AddOption("Common_CloseApp", () =>
                {
                    GARVEVEX.Foundation.Core.UnityExt.Resolver.Resolve<GARVEVEX.Foundation.Core.Interfaces.IPlatformService>()
                        .CloseApp();
                }, false)
            );
            return result;
        }

        #endregion Toolbar/nav

        #region Event listeners/handlers

        /// <summary>
        /// On device sync, update list
        /// </summary>
        [SubscribesTo("SyncSuccessful")]
        public void OnSyncSuccessful(object sender, EventArgs e)
        {
            Logger.Information("Device synced - Dashboard");
            // Runs on the main thread with a busy message while the menu is rebuilt, then clears
            // busy.
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Set busy
                SetBusy(true, Localization.GetString("Dashboard_Updating"));

                await UpdateItems();

                SetBusy(false);
            });
        }

        [SubscribesTo("FinalizeSync")]
        public void OnFinalizeSync(object sender, EventArgs e)
        {
            Logger.Information("OnFinalizeSync");
            // If the dashboard is showing, the busy overlay appears now; otherwise it is stored
            // and shown when the page appears.
            if (IsCurrentPage)
            {
                ShowBusyFinalizeSync();
            }
            else
            {
                OnAppearingAction = ShowBusyFinalizeSync;
            }
        }

		[SubscribesTo("SyncUnsuccessful", typeof(EventHandler<MessageFailEventArgs>))]
		public void OnSyncUnsuccessful(object sender, MessageFailEventArgs e)
		{
            SetBusy(false);

			// An empty Res means no response, so a no-connection alert is shown; otherwise the
			// event's own text is used, or a message formatted from Res, and any retry action runs
			// after the alert.
			if (string.IsNullOrEmpty(e.Res))
			{
				AlertDialog.Alert("Dashboard_NoConnection", "Dashboard_NoConnectionectionMessage");
			}
			else
			{
				var msg = string.IsNullOrEmpty(e.TextMsg) ? Localization.Format("Dashboard_SyncFailedMessage", e.Res) : e.TextMsg;
                AlertDialog.Alert("Dashboard_SyncFailedTitle", msg);
				e.RetryAction?.Invoke();
			}
		}

        [SubscribesTo("ResetTime", typeof(EventHandler<ResetTimeEventArgs>))]
        public void OnTimeReset(object sender, ResetTimeEventArgs e)
        {
            // Only the second platform action shows a dialog, offering the time settings and
            // showing the corrected date.
            ExtDevice.OnPlatform(
                (Action)null,
                () =>
                {
                    var dialog = new ConfirmationDialog
					{
						Title = "Dashboard_TimeResetTitle",
						RawMessage = Localization.FormatTime(e.CorrectDate,"Dashboard_TimeMessageAndroid", true, false),
						OnOk = () => Resolver.Resolve<GARVEVEX.Foundation.Core.Interfaces.IPlatformService>().OpenTimeSettings()
					};
					dialog.Show();
                },
                (Action)null
            );
        }

        [SubscribesTo("LoginSuccessfull", typeof(EventHandler<LoginSuccessfulEventArgs>))]
        public void OnLoginSuccessfull(object sender, LoginSuccessfulEventArgs e)
        {
            Logger.Information("Login successful - Dashboard, IsFromOutside: {0}", e.IsFromOutside);

            UpdateViewBindings();

            // With SkipLoginNavigation set, IsLoggedIn is not forced true here, and UpdateItems
            // reads it from the login service instead.
            if (!SkipLoginNavigation)
            {
                IsLoggedIn = true;
            }
            
            Device.BeginInvokeOnMainThread(async () =>
            {
                SetBusy(true, Localization.GetString("Dashboard_Updating"));

                await UpdateItems();

                SetBusy(false);
            });

        }

        [SubscribesTo("LoginUnsuccessfull", typeof(EventHandler<LoginUnsuccessfulEventArgs>))]
        public void OnLoginUnsuccessfull(object sender, LoginUnsuccessfulEventArgs e)
        {
            // Failures are reported only while the dashboard is the current page.
            if (IsCurrentPage)
            {
                // Reset busy
                ResetBusy();

                var errorText = e.IsInternalError ? "Common_InternalError" : "Login_IdNotRecognized";
                AlertDialog.Alert("Login_Fail", errorText);
            }
        }

        [SubscribesTo("LogoutSuccessfull", typeof(EventHandler<LogoutSuccessfulEventArgs>))]
        public void OnLogoutSuccessfull(object sender, LogoutSuccessfulEventArgs e)
        {
            Task.Factory.StartNew(() =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        // The menu and bindings are refreshed before the navigation stack is
                        // popped to root.
                        await UpdateItems();
                        UpdateViewBindings();

                        // Reset busy
                        SetBusy(false);

                        // Ensure back to dashboard
                        if (Navigation.GetCurrentPage() is DVSCDashboardView)
                            await Navigation.PopToRootAsync();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, "Logout Error from DVSC Logout.");
                    }
                });
            });
        }

        [SubscribesTo("InspectionRecordUploadReceivedEvent", typeof(EventHandler<InspectionRecordUploadAckArgs>))]
        public void OnInspectionRecordUploadRecieved(object sender, InspectionRecordUploadAckArgs e)
        {
            // Only logs the upload acknowledgement; the menu is not refreshed.
            Logger.Information("Inspection Record uploaded - Dashboard");
        }

        #endregion Event listeners/handlers
    }
}
