using System;
using Acr.UserDialogs;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using System.Threading.Tasks;

namespace Ralbebex.Mobile.Ui.Core.Views
{
    /// <summary>
    /// Shared dialog helper; every title, message and button text passed in is a localization key,
    /// not display text.
    /// </summary>
    public class XWindow
    {
        /// <summary>
        /// Gets or sets the active.
        /// </summary>
        /// <value>The active.</value>
        public static XWindow Active { get; internal set; } = new XWindow();

        /// <summary>
        /// Translate string
        /// </summary>
        /// <returns>The localize.</returns>
        /// <param name="key">Key.</param>
        private string Localize(string key)
        {
            // The second argument is passed as false on every lookup, so all texts here go through
            // the same lookup mode.
            return Localization.GetString(key, false);
        }

        /// <summary>
        /// Gets the localization.
        /// </summary>
        /// <value>The localization.</value>
        private ILocalizationService Localization { get; } = Resolver.Resolve<ILocalizationService>();

        /// <summary>
        /// Toast the specified title and duration.
        /// </summary>
        /// <param name="title">Title.</param>
        /// <param name="duration">Seconds.</param>
        public void Toast(string title, int duration = 3)
        {
            // Duration is whole seconds; 3 gives a notice shown for three seconds.
            var toastConfig = new ToastConfig(Localize(title))
            {
                Duration = TimeSpan.FromSeconds(duration),
            };
            UserDialogs.Instance.Toast(toastConfig);
        }

        /// <summary>
        /// Confirm the specified title, message, yes and no.
        /// </summary>
        /// <returns>The confirm.</returns>
        /// <param name="title">Title.</param>
        /// <param name="message">Message.</param>
        /// <param name="yes">If set to <c>true</c> yes.</param>
        /// <param name="no">If set to <c>true</c> no.</param>
        public async Task<bool> Confirm(string title, string message, string yes = "Common_Yes", string no = "Common_No")
        {
            // Yes and no default to the keys Common_Yes and Common_No, which are translated like
            // any other text.
            var configYesNo = new ConfirmConfig
            {
                Title = Localize(title),
                Message = Localize(message),
                OkText = Localize(yes),
                CancelText = Localize(no)
            };
            return await UserDialogs.Instance.ConfirmAsync(configYesNo);
        }

        /// <summary>
        /// Prompts the async.
        /// </summary>
        /// <returns>The async.</returns>
        /// <param name="title">Title.</param>
        public async Task<string> PromptAsync(string title, InputType input, string ok = "Common_OK", string cancel = "Common_Cancel")
        {
            var configUserAlias = new PromptConfig
            {
                Title = Localize(title),
                OkText = Localize(ok),
                CancelText = Localize(cancel),
                InputType = input,
            };

            // Returns the entered text only when the user confirms; cancelling yields null, so
            // callers must tell null apart from an empty entry.
            PromptResult result = await UserDialogs.Instance.PromptAsync(configUserAlias);
            if (result.Ok)
                return result.Text;

            return null;
        }
    }
}
