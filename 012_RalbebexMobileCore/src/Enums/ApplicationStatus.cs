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
        Minimized = Paused,
        Resumed,
        ACTIVATED = Resumed,
        // Values that only callers name.
        OnConnectivityChange = 5,
    }
}
