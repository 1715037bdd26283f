/*
 * Lets the user pick a country and enter a phone number, then requests verification through
 * IPhoneNumberService. The country list is read once, by the static constructor, from an embedded
 * JSON resource. Each instance preselects the country that matches the device region. The picker
 * pushes a CountryListView, and choosing a country pops that page and raises notifications for the
 * derived country properties. Submitting validates and shows a busy state, then either finishes
 * through Completion or moves on to passcode verification; both outcomes run on the main thread.
 */
using Acr.UserDialogs;
using GARVEVEX.Foundation.Core;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Ralbebex.Mobile.Communication;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Ui.Entities;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.Views.Xaml;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class VerifyPhoneNumberViewModel : MlxViewModel
    {
        /// <summary>
        /// The description
        /// </summary>
        public string Description => Localization.GetString("VerifyPhoneNumberView_Description");

        /// <summary>
        /// A list with the countries.
        /// </summary>
        public static List<CountryInfo> Countries { get; set; }

        /// <summary>
        /// The Country
        /// </summary>
        public CountryInfo Country { get; set; }

        /// <summary>
        /// The Country name
        /// </summary>
        public string CountryName => Country?.CountryName ?? Localization.GetString("VerifyPhoneNumberView_Country");

        /// <summary>
        /// The Country code
        /// </summary>
        public string CountryCode => Country?.CountryCode;

        /// <summary>
        /// Null until a country is chosen, like CountryCode.
        /// </summary>
        public string CountryDialCode => Country?.DialingCode;

        /// <summary>
        /// If the <see cref="PhoneNumber"/> entry should be <b>enabled</b> or <b>disabled</b>.
        /// </summary>
        public bool PhoneNumberEnabled => Country != null;

        /// <summary>
        /// The PhoneNumber number.
        /// </summary>
        public string PhoneNumber
        {
            get => phoneNumber;
            set
            {
                phoneNumber = value;
                // Every edit calls ClearErrors, so errors from an earlier Validate are dropped as
                // soon as the number changes.
                ClearErrors();
            }
        }
        private string phoneNumber;

        /// <summary>
        /// The formatted phone number.
        /// </summary>
        public string FormattedPhoneNumber { get; set; }

        /// <summary>
        /// The CountryButtonCommand command.
        /// </summary>
        public Command CountryButtonCommand => new Command(async o => await OnCountryButtonTapped());

        /// <summary>
        /// The SubmitButtonCommand command.
        /// </summary>
        public Command SubmitButtonCommand => new Command(async o => await OnSubmitButtonTapped());

        /// <summary>
        /// <see cref="Action"/> to be called on completion.
        /// </summary>
        public Action Completion { get; set; }

        /// <summary>
        /// The static constructor.
        /// </summary>
        static VerifyPhoneNumberViewModel()
        {
            // Runs once, before the first use of the type; Countries stays null if the resource is
            // missing, and the instance constructor relies on it being set.
            Type type = typeof(VerifyPhoneNumberViewModel);
            Assembly assembly = type.GetTypeInfo().Assembly;

            // The resource name is the assembly name followed by ".Resx.CountryCodes.json", for
            // example "App.Resx.CountryCodes.json" for an assembly named App.
            Stream stream = assembly.GetManifestResourceStream($"{assembly.GetName().Name}.{"Resx.CountryCodes.json"}");

            if (stream != null)
            {
                JsonSerializer serializer = new JsonSerializer();
                // Disposing the readers also disposes the resource stream.
                using (StreamReader reader = new StreamReader(stream))
                {
                    using (var jsonTextReader = new JsonTextReader(reader))
                    {
                        Countries = serializer.Deserialize<List<CountryInfo>>(jsonTextReader);
                    }
                }
            }
        }

        /// <summary>
        /// The default constructor.
        /// </summary>
        public VerifyPhoneNumberViewModel()
        {
            var region = Config.DeviceInfo.CurrentRegion;
            // Compares against the region's two-letter code; with no match Country stays null,
            // PhoneNumberEnabled is false and CountryName falls back to the localized prompt.
            Country = Countries.FirstOrDefault(c => c.CountryCode == region.TwoLetterISORegionName);
        }

        /// <summary>
        /// Handles what happens when the CountryButton gets tapped.
        /// </summary>
        private async Task OnCountryButtonTapped()
        {
            // Unity parameter overrides match by constructor parameter name, so "countries" and
            // "viewModel" must equal the parameter names of those constructors.
            var vm = Container.Resolve<CountryListViewModel>(new ParameterOverride("countries", Countries));
            var view = Container.Resolve<CountryListView>(new ParameterOverride("viewModel", vm));
            view.Selection = async country =>
            {
                // The list page is popped first; Country is a plain auto-property, so each
                // property derived from it is raised by hand.
                await Navigation.PopAsync();
                Country = country;
                OnPropertyChanged(nameof(CountryName));
                OnPropertyChanged(nameof(CountryCode));
                OnPropertyChanged(nameof(CountryDialCode));
                OnPropertyChanged(nameof(PhoneNumberEnabled));
            };
            await Navigation.PushAsync(view);
        }

        /// <summary>
        /// Tries to verify the PhoneNumber number.
        /// </summary>
        private async Task VerifyPhoneNumber()
        {
            // The busy state stays on until one of the two callbacks clears it on the main thread.
            SetBusyEx(true, "Common_Verifying");
            
            // The raw PhoneNumber is sent, not the formatted one; the formatted value only travels
            // on to the passcode view model.
            await Container.Resolve<IPhoneNumberService>().VerifyPhoneNumber(
                PhoneNumber,
                null,
                null,
                response =>
                {
                    // Busy state and the Completion action are touched only on the main thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        SetBusy(false);
                        Completion?.Invoke();
                    });
                },
                error =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        SetBusy(false);
                        // NoError in the error callback means the passcode step comes next, so the
                        // passcode view model receives the number, the formatted number and this
                        // same Completion action.
                        switch (error)
                        {
                            case WirelessResponseCodes.NoError:
                                var vm = Container.Resolve<VerifyPasscodeViewModel>();
                                vm.PhoneNumber = PhoneNumber;
                                vm.FormattedPhoneNumber = FormattedPhoneNumber;
                                vm.Completion = Completion;
                                var view = Container.Resolve<VerifyPasscodeView>(new ParameterOverride("viewModel", vm));
                                await Navigation.PushAsync(view);
                                break;
                            // A missing connection gets its own alert text; every other code falls
                            // through to the generic error alert.
                            case WirelessResponseCodes.CommunicationDeviceNotAvailable:
                                Alert("VerifyPhoneNumber_NoConnection", "VerifyPhoneNumber_Fail");
                                break;
                            default:
                                Alert("VerifyPhoneNumber_Error", "VerifyPhoneNumber_Fail");
                                break;
                        }
                    });


                });
        }

        /// <summary>
        /// Handles what happens when the SubmitButton gets tapped.
        /// </summary>
        private async Task OnSubmitButtonTapped()
        {
            // Verification only starts once both the country check and the phone-number check
            // pass.
            if (Validate())
            {
                await VerifyPhoneNumber();
            }
        }

        /// <summary>
        /// Validates the Country and phone number.
        /// </summary>
        public override bool Validate() => 
            Validate(Country != null, "VerifyPhoneNumberView_SelectCountry") &&
            Validate(!String.IsNullOrEmpty(PhoneNumber) && !String.IsNullOrEmpty(FormattedPhoneNumber), "VerifyPhoneNumberView_EnterPhoneNumber");
    }
}
