/*
 * Enumerates the two notification channel kinds, core and message.
 */
namespace Ralbebex.Mobile.Android.Ui.Services
{
    public enum NotificationChannelType
    {
        Core,
        Message
    }
}
