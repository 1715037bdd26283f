/*
 * Asks the driver to confirm the vehicle id against the current route's truck id before
 * continuing. It shows a partly masked hint of the expected id. A match saves the id to the driver
 * options, pops the page and calls SubmitAction. A non-empty mismatch offers two choices: re-enter
 * the id, or abandon the route, raise RouteSubmitRequest, call CancelAction and return to the root
 * page. The services are resolved once, when the view model is created.
 */
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Ui.Core;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Routing.Model.Models;
using System;


namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class VehicleValidationViewModel : MlxViewModel
    {
        public IDriverOptionsService DriverOptionsService { get; } = Resolver.Resolve<IDriverOptionsService>();

        public IPlatformSpecificService Platform { get; } = Resolver.Resolve<IPlatformSpecificService>();

        public IRoutingService Routing { get; } = Resolver.Resolve<IRoutingService>();

        public IRoute Route { get; } = Resolver.Resolve<IRoute>();

        [Publishes("RouteSubmitRequest")]
        public event System.EventHandler RouteSubmitRequestEvent;

        #region Bindable Entries

        public string VehicleIdLabel
        {
            get => "VehicleValidation_VehicleIdLabel";
        }

        public string VehicleId
        {
            get => vehicleId;
            set
            {
                vehicleId = value;
                // Each edit drops errors shown by an earlier validation, so stale messages do not
                // stay on screen while the user types.
                ClearErrors();
            }
        }
        private string vehicleId;

        public string VehicleIdPlaceholder
        {
            get => "VehicleValidation_VehicleIdLabel";
        }

        public string VehicleHintLabel
        {
            get => "VehicleValidation_VehicleHint";
        }

        public string VehicleHint
        {
            get
            {
                // The hint is read from the route each time, so it follows the current TruckId.
                var hint = Resolver.Resolve<IRoute>().TruckId;

                // Only the last ValidateVehicleHintLength characters are shown, and the rest are
                // replaced by asterisks. For example, TruckId "ABC12345" with a length of 3 gives
                // x = 5 and the hint "*****345". A length of 0, or one at least as long as the id,
                // shows the id unmasked.
                if (Config.ValidateVehicleHintLength > 0 && Config.ValidateVehicleHintLength < hint.Length)
                {
                    var x = hint.Length - Config.ValidateVehicleHintLength;
                    hint = new string('*', x) + hint.Substring(x);
                }

                return hint;
            }
        }
        #endregion

        public System.Action<string> SubmitAction { get; internal set; }

        public System.Action CancelAction { get; internal set; }

        public override bool Validate()
        {
            // The && makes the checks run in order: the mismatch check and its message apply only
            // once the entry is non-empty.
            return Validate(!string.IsNullOrEmpty(VehicleId), "VehicleValidation_EnterVehicleId") &&
                Validate(VehicleId == Route.TruckId, "VehicleValidation_InvalidVehicle");
        }

        protected override async void OnSubmit(object parameter)
        {
            if (Validate())
            {
                var driverOptions = DriverOptionsService.GetDriverOptions();
                driverOptions.VehicleId = VehicleId;
                DriverOptionsService.SaveDriverOptions(driverOptions);
                // The page is popped before SubmitAction runs, so the callback acts after
                // navigation back has completed.
                await Navigation.PopAsync();
                SubmitAction?.Invoke(VehicleId);
            }
            else
            {
                if (!string.IsNullOrEmpty(VehicleId)) // Don't show message if page was just opened
                {
                    var dialog = new YesNoDialog
                    {
                        Message = "VehicleValidation_InvalidVehiclePrompt",
                        CancelText = "VehicleValidation_DownloadRoute",
                        OkText = "VehicleValidation_EnterVehicleId",
                        OnOk = () =>
                        {
                            // Clearing the entry and its errors lets the user type the id again
                            // without the mismatch message showing.
                            VehicleId = string.Empty;
                            OnPropertyChanged(nameof(VehicleId));
                            ClearErrors(true);
                        },
                        OnCancel = async () =>
                        {
                            SetBusy(true);
                            // Abandoning the route runs off the UI thread while the busy indicator
                            // is shown. The event and navigation follow only after it finishes.
                            await Task.Run(() =>
                            {
                                Routing.AbandonRoute();
                            });
                            Resolver.Resolve<IEventUtil>().PublishEvent(this, RouteSubmitRequestEvent);
                            CancelAction?.Invoke();
                            await Navigation.PopToRootAsync();
                        }
                    };
                    dialog.Show();
                }
            }
        }
    }
}
