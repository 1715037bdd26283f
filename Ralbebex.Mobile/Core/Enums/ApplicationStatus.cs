namespace Ralbebex.Mobile.Core.Enums
{
    /// <summary>
    /// Lifecycle states carried by ApplicationEventArgs.
    /// </summary>
    public enum ApplicationStatus
    {
        Started,
        // The start's sync runs once the app has started with a network (DashboardView calls
        // OnStartup only then), which ActivationService reads under this name.
        OnConnectivityChange = Started,
        Stopped,
        Cleanup,
        Paused,
        Resumed,
        ACTIVATED = Resumed,
        Minimized
    }
}
