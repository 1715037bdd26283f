/*
 * Backs a page that shows one authorized signer's details or, in password mode, a numeric password
 * prompt, with the mode fixed at construction. Labels come from localized resources, and the
 * visible fields read from Signer. Stop is taken from the route's selected stop when the view
 * model is created. Start checks an entered password against the signer's stored value.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Internals;

using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.UnityExt;

using Ralbebex.Mobile.Core.ViewModels;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.Ui.Helpers;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    [Preserve(AllMembers = true)]
    [Obsolete("Remove in 1.81.0 (Deprecated in AlwaysVerify 2020.1)")]
    public class AuthSignerDetailsViewModel : MlxViewModel
    {
        private bool _isEnterPasswordPage;

        public Stop Stop { get; set; }
        public AuthSignersListItem Signer { get; private set; }

        public bool IsEnterPasswordPage
        {
            get { return _isEnterPasswordPage; }
            private set
            {
                _isEnterPasswordPage = value;
                // IsDetailsPage is the inverse of this flag, so both bindings are notified.
                OnPropertyChanged("IsEnterPasswordPage");
                OnPropertyChanged("IsDetailsPage");
            }
        }

        public bool IsDetailsPage { get { return !IsEnterPasswordPage; } }

        /// <summary>
        /// The title resource depends on the mode.
        /// </summary>
        public string Title { get { return Localization.GetString(IsEnterPasswordPage ? ResourceKeys.AuthSignerPassword_Title : ResourceKeys.AuthSignerDetails_Title); } }

        public string NameLabel { get { return Localization.GetString(ResourceKeys.AuthSigner_NameLabel); } }
        public string Name { get { return Signer.Label; } }

        public string PasswordLabel { get { return Localization.GetString(ResourceKeys.AuthSigner_PasswordLabel); } }

        public string IsPasswordRequiredLabel { get { return Localization.GetString(ResourceKeys.AuthSigner_IsPasswordRequiredLabel); } }
        public string IsPasswordRequired { get { return Localization.GetString(Signer.IsPasswordRequired ? ResourceKeys.Common_Yes : ResourceKeys.Common_No); } }

        public string PhoneLabel { get { return Localization.GetString(ResourceKeys.AuthSigner_PhoneLabel); } }
        public string Phone { get { return Signer.Phone; } }

        public string EmailLabel { get { return Localization.GetString(ResourceKeys.AuthSigner_EmailLabel); } }
        public string Email { get { return Signer.Email; } }

        public bool IsStartVisible { get { return IsEnterPasswordPage; } }

        public Color BackgroundColor
        {
            get
            {
                // Details mode uses the app's default background, and password mode uses a
                // configured color.
                if (!IsEnterPasswordPage)
                    return Ralbebex.Mobile.Ui.Core.Extensions.ApplicationColorExtensions.GetDefaultBackgroundColor(App);

                return Formatter.GetColor(ResourceKeys.AuthSignerPassword_BackgroundColor);
            }
        }

        public Keyboard PasswordKeyboard
        {
            get { return Keyboard.Numeric; }
        }

        public AuthSignerDetailsViewModel(AuthSignersListItem signer, bool isEnterPasswordPage)
        {
            // Because this setter raises property notifications, Signer is not yet set when they
            // fire.
            IsEnterPasswordPage = isEnterPasswordPage;
            Stop = Resolver.Resolve<IRoute>().SelectedStop;
            Signer = signer;
        }

        public bool Start(string enteredPassword)
        {
            // Hashes the entry with Crypto.CalculateSHA1 and compares the result to
            // Signer.Password by string equality; only an exact match returns true.
            return Crypto.CalculateSHA1(enteredPassword) == Signer.Password;
        }
    }
}
