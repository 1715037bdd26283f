/*
 * Drives the phone passcode check. Construction starts a countdown timer sized by the configured
 * timeout. Each tick refreshes the remaining-time text, and the end of the countdown re-validates
 * so the entry is marked expired. Submit validates, shows a busy state and calls the phone number
 * service. Success runs Completion, and each failure shows an alert chosen by the error code. All
 * of these UI updates are posted to the main thread.
 */
using System;
using GARVEVEX.Foundation.Ui.Dialogs;
using Xamarin.Forms;
using System.Threading.Tasks;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Ui.Core;
using Ralbebex.Mobile.Routing.Helpers;
using GARVEVEX.Foundation.Core.Models;
using Unity;
using Ralbebex.Mobile.Ui.Interfaces;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class VerifyPasscodeViewModel : MlxViewModel
    {
        public string Description
        {
            get => String.Format(Localization.GetString("VerifyPasscodeView_Description"), FormattedPhoneNumber);
        }

        public TimeSpan RemainingTime
        {
            // The remaining time is MaxTime minus elapsed ticks, counted as seconds and clamped at
            // zero. For example, MaxTime 120 with 45 ticks gives 75 seconds, shown as "01:15".
            get => new TimeSpan(0, 0, Math.Max(0, TimeoutTimer.MaxTime - TimeoutTimer.Ticks));
        }

        public bool TimedOut
        {
            get => RemainingTime.TotalSeconds <= 0;
        }

        public string RemainingTimeNotice
        {
            get => Localization.GetString("VerifyPasscodeView_RemainingTime") + " " + RemainingTime.ToString("mm\\:ss");
        }

        public TickProgressTimer TimeoutTimer { get; private set; }

        public string PhoneNumber { get; set; }

        public string FormattedPhoneNumber { get; set; }

        public string Passcode
        {
            get => passcode;
            set
            {
                passcode = value;
                // Every keystroke re-validates, so the expiry and empty-code messages follow the
                // entry.
                Validate();
            }
        }
        private string passcode;

        public Command SubmitButtonCommand
        {
            get
            {
                // A new Command is built on each read of the property.
                return new Command(async (o) => { await OnSubmitButtonTapped(); });
            }
        }

        public Action Completion { get; set; }

        public VerifyPasscodeViewModel()
        {
            SetTimer();
        }

        public void SetTimer()
        {
            TimeoutTimer = new TickProgressTimer
            {
                Logger = Logger,
                MaxTime = Config.VerifyPasscodeTimeout,
                OnTickUpdate = (int ticks, int max) =>
                {
                    Device.BeginInvokeOnMainThread(() => {
                        OnPropertyChanged(nameof(RemainingTimeNotice));
                    });
                },

                OnDone = () => {
                    Device.BeginInvokeOnMainThread(() => {
                        OnPropertyChanged(nameof(RemainingTimeNotice));
                        Validate();
                    });
                }
            };

            TimeoutTimer.Start();
        }

        public void ResetTimer()
        {
            // This only cancels the current timer. Calling SetTimer again replaces it with a new,
            // started timer.
            TimeoutTimer.Cancel();
        }

        private async Task OnSubmitButtonTapped()
        {
            if (Validate())
            {
                SetBusyEx(true, "Common_Verifying");

                await Container.Resolve<IPhoneNumberService>().VerifyPhoneNumber(PhoneNumber, Passcode, null, response => {
                    Device.BeginInvokeOnMainThread(() => {
                        SetBusy(false);
                        Completion?.Invoke();
                    });
                }, error => {
                    Device.BeginInvokeOnMainThread(() => {
                        SetBusy(false);
                        // Only the offline code gets the no-connection message. Every other error
                        // code is reported as a mismatched passcode.
                        if (error == WirelessResponseCodes.WirelessResponseCodeIsOfflineCantCheckAccount)
                        {
                            Alert("VerifyPasscode_NoConnection", "VerifyPasscode_Fail");
                        }
                        else
                        {
                            Alert("VerifyPasscodeView_PasscodeMismatched", "VerifyPasscode_Fail");
                        }
                    });
                });
            }
        }

        public override bool Validate()
        {
            // While a verification is in progress, IsBusy keeps the expiry from failing
            // validation, even if the countdown ends during the call.
            return Validate(IsBusy || !TimedOut, "VerifyPasscodeView_CodeExpired") &&
                Validate(!string.IsNullOrEmpty(Passcode), "VerifyPasscodeView_EnterPasscode");
        }
    }
}
