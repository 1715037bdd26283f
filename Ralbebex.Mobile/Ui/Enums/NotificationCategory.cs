namespace Ralbebex.Mobile.Ui.Enums
{
    /// <summary>
    /// Explicit values; keep them stable if persisted or sent.
    /// </summary>
    public enum NotificationCategory
    {
        RouteUpdate = 0,                    // Route has been updated
        TextMessage = 1                     // SMS text message
    }
}
