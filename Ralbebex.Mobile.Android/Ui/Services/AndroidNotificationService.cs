/*
 * Shows app notifications and blocking alert dialogs on Android for the shared notification base
 * class. Open alerts are tracked per category in a dictionary, so a new alert first closes the
 * previous one of the same category. System notifications use the category value as their ID, so a
 * new one replaces the old one and can be cancelled by the same number. Every notification goes
 * through one builder helper that picks the icon and the tap action and, on Android 8 and later, a
 * channel that the extension method creates on demand.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Unity;
using Unity.Resolution;
using Android.App;
using Android.Content;
using Android.OS;
using Ralbebex.Mobile.Ui.Services;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Ui.Enums;
using Ralbebex.Mobile.Android.Ui.Activities;

namespace Ralbebex.Mobile.Android.Ui.Services
{
    public class AndroidNotificationService : NotificationService
    {
        /// <summary>
        /// Holds at most one open dialog per category; an entry is added when a dialog is shown and
        /// removed when it is dismissed.
        /// </summary>
        private Dictionary<NotificationCategory, AlertDialog> Alerts { get; } = 
            new Dictionary<NotificationCategory, AlertDialog>();

        private bool IsDualApp => AppContainer.Container.Resolve<IPlatformSpecificService>().IsDualApp();

        /// <summary>
        /// Resolved on every access, so it follows whatever Activity is registered in the container
        /// at that moment.
        /// </summary>
        private Context AppContext => AppContainer.Container.Resolve<Activity>();
		private NotificationManager Manager => (NotificationManager)AppContext.GetSystemService(Context.NotificationService);


        public AndroidNotificationService(IUnityContainer container) : base(container)
        {  
        }

        private int SmallIcon
        {
            get
            {
                if (!IsDualApp)
                {
                    // Below API 21 the regular icon resource is used, and from 21 on the
                    // silhouette resource. A separate pair of resources applies when IsDualApp is
                    // true.
                    return (int)Build.VERSION.SdkInt < 21 ? Resource.Drawable.Icon : Resource.Drawable.IconSilhouette;
                }
                else
                {
                    return (int)Build.VERSION.SdkInt < 21 ? Resource.Drawable.DualIcon : Resource.Drawable.DualIconSilhouette;
                }
            }
        }

        private bool IsLollipopAndHigher => (int)Build.VERSION.SdkInt >= 21;

        public override void RequestAuthorization()
        {
            // No system prompt is shown; authorization is simply marked as granted.
            Authorized = true;
        }

        private PendingIntent PrepareNotificationIntent(Context context)
        {
            var intent = new Intent(context, typeof(MainForm));
            intent.SetFlags(ActivityFlags.NewTask);
            // Request code 0 with UpdateCurrent means every notification shares one PendingIntent,
            // which opens MainForm in a new task.
            return PendingIntent.GetActivity(context, 0, intent, PendingIntentFlags.UpdateCurrent);
        }

        protected override bool ApplicationIsActive => MainForm.IsActive;


        protected override void ShowAlertDialog(NotificationCategory category, string title, string message, Action dismiss)
        {
            // The old dialog for this category is closed first, and the new one is built in the
            // completion callback, so the dictionary never tracks two dialogs for one category.
            DismissAlertDialog(category, new Action(() =>
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(AppContext);
                alert.SetCancelable(false);
                alert.SetTitle(title);
                alert.SetMessage(message);
                alert.SetPositiveButton(Localization.GetString("Common_OK"), (sender, e) =>
                {
                    // The dialog is not cancelable, so the user can close it only with this
                    // button. The base Dismiss runs before the caller's callback.
                    Dismiss(category);
                    dismiss?.Invoke();
                });

                Alerts[category] = alert.Show();
            }));
        }

        public Notification GetCoreNotification()
		{
            var localizationService = AppContainer.Container.Resolve<ILocalizationService>();
            // The app name key differs for the dual app build.
            var title = localizationService.FormatAll("Main_AppIsRunning", IsDualApp ? "Common_App2Name" : "Common_AppName");
            var message = localizationService.GetString("Main_TouchToOpen");

            // Low importance, lights only, ongoing and not auto-cancelled, so the user cannot
            // swipe this notification away.
            return BuildNotification(title, message, NotificationChannelType.Core, NotificationImportance.Low, NotificationDefaults.Lights, true, false);
        }

        protected Notification BuildNotification(string title, string message, NotificationChannelType type, NotificationImportance importance = NotificationImportance.High, NotificationDefaults notificationDefaults = NotificationDefaults.All, bool setOngoing = false, bool setAutoCancel = true)
        {
            var builder = new Notification.Builder(AppContext)
                .SetAutoCancel(setAutoCancel)
                .SetSmallIcon(SmallIcon)
                .SetDefaults(notificationDefaults)
                .SetContentIntent(PrepareNotificationIntent(AppContext))
                .SetContentTitle(title)
                .SetContentText(message)
                .SetOngoing(setOngoing)
                .SetNotificationChannelIfOreoAndHigher(type, importance);

            // Category and lock-screen visibility exist only from API 21, so older devices skip
            // them.
            if (IsLollipopAndHigher)
            {
                builder.SetCategory(Notification.CategoryRecommendation);
                builder.SetVisibility(NotificationVisibility.Public);
            }
            return builder.Build();
        }

		protected override void ShowNotification(NotificationCategory category, string title, string message)
		{
			var notification = BuildNotification(title, message, NotificationChannelType.Message);
			// Because the category is the ID, a second notification of the same category replaces
			// the first.
			Manager.Notify((int)category, notification);
		}
		
		protected override void DismissNotification(NotificationCategory category)
		{
			Manager.Cancel((int)category);
		}

        protected override void DismissAlertDialog(NotificationCategory category, Action completion = null)
        {
            AlertDialog dialog;
            // If no dialog is tracked, nothing is dismissed, but completion is still invoked;
            // ShowAlertDialog relies on this to show its dialog.
            if (Alerts.TryGetValue(category, out dialog))
            {
                dialog.Dismiss();
                Alerts.Remove(category);
            }

            completion?.Invoke();
        }
    }

    /// <summary>
    /// Notification channel extensions.
    /// </summary>
    public static class NotificationChannelExtensions
    {
        /// <summary>
        /// Sets the notification channel if is Android Oreo or higher.
        /// </summary>
        /// <param name="builder">Builder.</param>
        /// <param name="type">Notification type.</param>
        /// <param name="importance">Notification importance.</param>
        public static Notification.Builder SetNotificationChannelIfOreoAndHigher(this Notification.Builder builder, NotificationChannelType type, NotificationImportance importance = NotificationImportance.High)
        {
            var notificationManager = (NotificationManager)AppContainer.Container.Resolve<Activity>().GetSystemService(Context.NotificationService);

            if ((int)Build.VERSION.SdkInt >= 26)
            {
                // The enum name serves as both the channel ID and its user-visible name.
                var id = type.ToString();
                var channel = notificationManager.GetNotificationChannel(id);
                // An existing channel is reused as it is. Android fixes importance and sound once
                // a channel is created, so the values passed on later calls have no effect.
                if (channel == null)
                {
                    channel = new NotificationChannel(id, id, importance) { LockscreenVisibility = NotificationVisibility.Public };
                    if (importance == NotificationImportance.High)
                    {
                        // Only high-importance channels get the default notification sound, with
                        // sonification audio attributes.
                        channel.SetSound(global::Android.Media.RingtoneManager.GetDefaultUri(global::Android.Media.RingtoneType.Notification),
                             new global::Android.Media.AudioAttributes.Builder()
                                .SetContentType(global::Android.Media.AudioContentType.Sonification)
                                .SetUsage(global::Android.Media.AudioUsageKind.NotificationRingtone)
                            .Build());
                    }
                    channel.SetShowBadge(false);
                    notificationManager.CreateNotificationChannel(channel);
                }
                // Below API 26 the builder is returned untouched.
                builder.SetChannelId(id);
            }
            return builder;
        }
    }
}
