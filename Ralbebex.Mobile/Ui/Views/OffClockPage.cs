/*
 * Drives a driver going off the clock and back on, for example for a break or a refuel. The page
 * is built once in the constructor. Each time it appears, the view model is reset: not busy, not
 * off clock, and empty odometer and fuel fields. Two layouts bind to the IsOnClock and IsOffClock
 * flags. The first asks for a reason and, for a refuel, for fuel and odometer values; the second
 * shows the chosen reason and the elapsed off-clock time. The single Go button calls
 * ToggleOffClock. From the on-clock state it validates and, when a break time is set, starts a
 * mandatory break timer. From the off-clock state it asks for confirmation, sends an
 * OffClockRequest and closes the page.
 */
using System;
using System.Text;
using Ralbebex.Mobile.Ui.ViewModels;
using Xamarin.Forms;
using Unity;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Ui.Core.Views;
using Ralbebex.Mobile.Ui.UiElements;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using GARVEVEX.Foundation.Ui.Dialogs;
using StringUtil = GARVEVEX.Foundation.Core.Utils.StringUtil;

namespace Ralbebex.Mobile.Ui.Views
{
    public class OffClockPage : MlxViewBase
    {
        /// <summary>
        /// The binding context is assigned in OnAppearing, after the view model has been reset, not
        /// by the base class.
        /// </summary>
        protected override bool SetBindingContextManually => true;

        public Ralbebex.Mobile.Ui.ViewModels.OffClockViewModel ViewModel => (Ralbebex.Mobile.Ui.ViewModels.OffClockViewModel)XViewModel;
        
        /// <summary>
        /// The communicator is resolved once, when the page is created, and is used to send the
        /// off-clock request.
        /// </summary>
        public ICommunicator Comm { get; } = Resolver.Resolve<ICommunicator>();

        Button GoButton;
        Layout OnClockLayout;
        Layout OffClockLayout;

        public OffClockPage(OffClockViewModel viewModel): base(viewModel)
        {
            BuildPage();
        }

        /// <summary>
        /// The reset runs on every appearance, so values typed in an earlier visit are cleared
        /// before bindings read them. The binding context is set only after the reset so the
        /// controls show the cleared values.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.SetBusy(false);
            ViewModel.IsOffClock = false;
            ViewModel.Odometer = "";
            ViewModel.RefuelAmount = "";
            BindingContext = ViewModel;

            ViewModel.StartTimeUpdatesForRefuel();
        }

        private void BuildPage()
        {
            Title = Localization.GetString("OffClock_Title");
            
            // The command's enable state comes from ViewModel.GoButtonEnabled and is queried again
            // only when ChangeCanExecute is called, as in GoOnClock.
            ViewModel.GoButtonCmd = new Command(()=>ToggleOffClock(), ViewModel.GoButtonEnabled);
            GoButton = BuildSubmitButton("OffClock_Submit", "OffClock_Go", ViewModel.GoButtonCmd);
            GoButton.VerticalOptions = LayoutOptions.End;
            GoButton.IsEnabled = true;  // Always allow Going Off Clock

            // Both layouts live in the same scroll view, and their IsVisible bindings decide which
            // one is shown.
            OnClockLayout = CreateOnClockLayout();
            OffClockLayout = CreateOffClockLayout();

            StackLayout slRoot = new StackLayout()
            {
                Padding = new Thickness(10, 10, 10, 10),
                Children =
                {
                    new ScrollView {VerticalOptions = LayoutOptions.StartAndExpand, Content = new StackLayout{Children = {OnClockLayout, OffClockLayout}}},
                    GoButton
                },
            };
            Content = slRoot;
        }

        Layout CreateOnClockLayout()
        {
            var sl = new StackLayout();

            sl.Children.Add(BuildReasonField());
            sl.Children.Add(BuildRefuelField());

            // Holds the reason menu and the refuel fields, which are shown only while IsOnClock is
            // true.
            sl.SetBinding(IsVisibleProperty, nameof(ViewModel.IsOnClock));
            return sl;
        }

        Layout CreateOffClockLayout()
        {
            var lblReason = new Label();
            var lblReasonTitle = new Label(){Text = Localization.GetString("OffClock_SelectReason"), FontAttributes = FontAttributes.Bold};
            var lblTimeSpan = new Label();
            var lblTimeSpanTitle = new Label(){Text = Localization.GetString("OffClock_TimeOff"), FontAttributes = FontAttributes.Bold};

            var sl = new StackLayout()
            {
                Children =
                {
                    lblReasonTitle,
                    lblReason,
                    lblTimeSpanTitle,
                    lblTimeSpan
                },
            };

            lblReason.SetBinding(Label.TextProperty, nameof(ViewModel.SelectedReasonName));
            lblTimeSpan.SetBinding(Label.TextProperty, nameof(ViewModel.FormattedOffClockTime));

            // Read-only summary of the reason and the formatted off-clock time, shown while
            // IsOffClock is true.
            sl.SetBinding(IsVisibleProperty, nameof(ViewModel.IsOffClock));
            return sl;
        }

        View BuildReasonField()
        {
            // Menu options are the view model's Reasons, each shown by its Label. Choosing one
            // stores only its ReasonId and restarts the refuel time updates, which were also
            // started in OnAppearing.
            return new FormOptionMenu("OffClock_Reason")
            {
                PromptText = "OffClock_SelectReason",
                FieldTextPath = nameof(ViewModel.SelectedReasonName),
                SortMenuOptions = false // Sorts lowercase after uppercase, so do not use
            }.WithOptions(ViewModel.Reasons,
                (SyncResponseReason r) => { return r.Label; },
                (SyncResponseReason r) => { ViewModel.SelectedReason = r.ReasonId; ViewModel.StartTimeUpdatesForRefuel(); });
        }

        View BuildRefuelField()
        {
            // The unit keys follow Config.MetricUnits, giving liters and kilometers when it is set
            // and gallons and miles when it is not.
            string strFuelUnitsKey = Config.MetricUnits ? "OffClock_Liters" : "OffClock_Gallons";
            string strMileageUnitsKey = Config.MetricUnits ? "OffClock_Kilometers" : "OffClock_Miles";
            var entryFuel = BuildEntryField(nameof(ViewModel.RefuelAmount), strFuelUnitsKey);
            var entryMileage = BuildEntryField(nameof(ViewModel.Odometer), strMileageUnitsKey);

            entryFuel.Keyboard = Keyboard.Numeric;
            entryMileage.Keyboard = Keyboard.Numeric;

            var sl = new StackLayout()
            {
                Children =
                {
                    BuildLabelViewLayout("OffClock_FuelAmount_Label", "OffClock_FuelAmount", entryFuel),
                    BuildLabelViewLayout("OffClock_Odometer_Label", "OffClock_Odometer", entryMileage)
                }
            };

            // Fuel and odometer are asked for only while IsRefuelSelected is true. If they are
            // left empty, they are sent as null in the off-clock request.
            sl.SetBinding(IsVisibleProperty, nameof(ViewModel.IsRefuelSelected));
            return sl;
        }

        /// <summary>
        /// While on clock, back simply pops the page. Otherwise it goes through ToggleOffClock,
        /// which asks for confirmation before sending the request and popping. The base handler is
        /// called in both cases, after PopAsync is started but not awaited.
        /// </summary>
        protected override bool OnNavigationBack()
        {
            if (ViewModel.IsOnClock)
            {
                Navigation.PopAsync(); // Navigate normally
            }
            else
            {
                ToggleOffClock(); // Do a transition
            }
            return !base.OnNavigationBack(); // if they said OK, then don't reconsider, just let it ride.
        }

        /// <summary>
        /// Switches to the off-clock state. The button text changes to the OnClock_Go string, and
        /// the command's can-execute state is queried again.
        /// </summary>
        private void GoOnClock()
        {
            ViewModel.IsOffClock = true;
            GoButton.Text = Localization.GetString("OnClock_Go");
            (GoButton.Command as Command)?.ChangeCanExecute();  // Need to call ChangeCanExecute to make the Enable property take effect
        }

        /// <summary>
        /// The branch depends on ViewModel.IsOnClock. When it is true, nothing happens unless
        /// IsValid passes. When it is false, the confirmation path sends the request.
        /// </summary>
        private void ToggleOffClock()
        {
            if (ViewModel.IsOnClock)
            {
                if (ViewModel.IsValid())
                {
                    int breakTimeInMins = ViewModel.BreakTimeInMins;
                    // A positive break time forces a confirmation dialog. Only when the user
                    // presses OK is the break timer started, in milliseconds. For example, 30
                    // minutes gives StartTimer(1800000). Declining leaves the page on clock.
                    if (breakTimeInMins > 0)
                    {
                        // Lockout
                        TimeSpan inputTime = TimeSpan.FromMinutes(breakTimeInMins);
                        var dlg = new YesNoDialog();
                        dlg.Message = "Common_MandatoryBreakPrompt";
                        dlg.MessageData = inputTime;
                        dlg.OnOk = () =>
                        {
                            Logger.Information($"Lockout timer starts. Remaining time: {inputTime.Minutes}");
                            Container.Resolve<IBreakTimer>().StartTimer((long)inputTime.TotalMilliseconds);
                            ViewModel.StartTimeUpdates();
                            GoOnClock();
                        };
                        dlg.ShowAsyncOnUI();
                    }
                    else
                    {
                        // With no mandatory break, a refuel saves the odometer value, and any
                        // other reason starts the time updates. Both then move to the off-clock
                        // state.
                        if (ViewModel.IsRefuelSelected)
                        {
                            ViewModel.SaveOdometer();
                        }
                        else
                        {
                            ViewModel.StartTimeUpdates();
                        }

                        GoOnClock();
                    }
                }
            }
            else
            {
                // When confirmed, the request is built with the start time from
                // ViewModel.CurrentTime and the end time as the current UTC time. Empty odometer
                // and fuel strings become null, and the truck id comes from the resolved route.
                // The page is popped only after SendMessage completes.
                Confirm("OffClock_ConfirmEnd", async confirm =>
                {
                    if (confirm)
                    {
                        OffClockRequest request = new OffClockRequest()
                        {
                            StartTStamp = DateTimeUtil.ToString(ViewModel.CurrentTime),
                            EndTStamp = DateTimeUtil.UtcNowString(),
                            Odometer = StringUtil.NullIfEmpty(ViewModel.Odometer),
                            Fuel = StringUtil.NullIfEmpty(ViewModel.RefuelAmount),
                            Reason = ViewModel.SelectedReason,
                            TruckId = Resolver.Resolve<Ralbebex.Mobile.Routing.Model.Interfaces.IRoute>().TruckId
                        };
                        await Comm.SendMessage(request, false);
                        await Navigation.PopAsync();
                    }
                });
            }
        }
    }
}
