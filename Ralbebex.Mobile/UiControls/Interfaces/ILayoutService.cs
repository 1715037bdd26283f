namespace Ralbebex.Mobile.UiControls.Interfaces
{
    /// <summary>
    /// Uses for layout service interface to obtain bottom spacing values for
    /// various devices.
    /// </summary>
    public interface ILayoutService
    {
        /// <summary>
        /// Gets the bottom spacing.
        /// </summary>
        double GetBottomSpacing();
    }
}
