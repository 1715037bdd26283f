namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// Lifecycle states carried by ApplicationEventArgs.
    /// </summary>
    public enum ApplicationStatus
    {
        Started,
        Stopped,
        Cleanup,
        Paused,
        Resumed,
        ACTIVATED = Resumed,
        Minimized,
        OnConnectivityChange
    }
}
