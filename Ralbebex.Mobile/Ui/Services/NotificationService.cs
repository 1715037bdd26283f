/*
 * Shows alerts as in-app dialogs and, when the app is not active, also as system notifications,
 * leaving the display work to a platform subclass. The raise methods run on the main thread,
 * localize the title and message ids, and use Enabled and ApplicationIsActive to decide whether a
 * system notification is added. Dialog prompts and OK taps are recorded through a small
 * AlertLogger.
 */
using System;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Enums;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Dialogs;
using Unity;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Services
{
    public abstract class NotificationService
    {
        #region ------------------- Properties -------------------------

        protected Unity.IUnityContainer Container { get; set; }

        protected abstract bool ApplicationIsActive { get; }

        protected IConfiguration Configuration => Container.Resolve<IConfiguration>();

        protected ILocalizationService Localization => Container.Resolve<ILocalizationService>();

        public bool Authorized { get; protected set; }

        /// <summary>
        /// Both the authorization from RequestAuthorization and the configuration switch must be
        /// on.
        /// </summary>
        public bool Enabled => Authorized && Configuration.NotificationsEnabled;

        #endregion


        #region ------------------- Constructors -------------------------

        public NotificationService(IUnityContainer container)
        {
            Container = container;
            // RequestAuthorization is called from this base constructor. An override therefore
            // runs before the subclass's own constructor body and cannot rely on fields set there.
            RequestAuthorization();
        }

        #endregion


        #region ------------------- Methods -------------------------

        public virtual void RaiseWithAlertDialog(NotificationCategory category, string title, string messageRscId, Action dismiss = null)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // title arrives as a resource id and is replaced by its localized text inside the
                // callback.
                title = Localization.GetString(title);
                string message = Localization.GetString(messageRscId);

                // A system notification is added only when notifications are enabled and the app
                // is not active; the dialog below is shown either way.
                if (Enabled && !ApplicationIsActive)
                {
                    ShowNotification(category, title, message);
                }

                var logger = new AlertLogger();

                // The OK tap is logged before the caller's dismiss callback runs; a null dismiss
                // is skipped.
                Action okClicked = () =>
                    {
                        logger.LogOkTapped();
                        dismiss?.Invoke();
                    };

                logger.LogMessage(message, messageRscId);
                ShowAlertDialog(category, title, message, okClicked);
            });
        }

        public virtual void RaiseNotificationOnly(NotificationCategory category, string title, string messageRscId)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                title = Localization.GetString(title);
                string message = Localization.GetString(messageRscId);
                // While the app is active, this method shows nothing at all.
                if (Enabled && !ApplicationIsActive)
                {
                    ShowNotification(category, title, message);
                }
            });
        }

        public virtual void Dismiss(NotificationCategory category, Action completion = null)
        {
            // Both the system notification and the dialog for the category are removed; completion
            // is passed on only to the dialog dismissal.
            DismissNotification(category);
            DismissAlertDialog(category, completion);
        }

        #endregion


        #region ------------------- Abstract Operations -------------------------

        public abstract void RequestAuthorization();

        protected abstract void ShowNotification(NotificationCategory category, string title, string message);

        protected abstract void ShowAlertDialog(NotificationCategory category, string title, string message, Action dismiss);

        protected abstract void DismissNotification(NotificationCategory category);

        protected abstract void DismissAlertDialog(NotificationCategory category, Action completion = null);

        #endregion

        #region ------------------- Inner Type: AlertLogger -------------------------

        /// <summary>
        /// A new instance is created per alert and logs through the LogPrompt and LogSelection
        /// methods it inherits from AlertDialog.
        /// </summary>
        public class AlertLogger : AlertDialog
        {
            public void LogMessage(string message, string messageRscId)
            {
                LogPrompt(message, messageRscId);
            }

            public void LogOkTapped()
            {
                LogSelection("OK", "Common_OK");
            }
        }

        #endregion
    }
}
