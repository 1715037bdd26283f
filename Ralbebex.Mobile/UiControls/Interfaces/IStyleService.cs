using Xamarin.Forms;

namespace Ralbebex.Mobile.UiControls.Interfaces
{
    /// <summary>
    /// View styling service.
    /// </summary>
    public interface IStyleService
    {
        /// <summary>
        /// Gets the color.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultColorName">Name of the default color.</param>
        /// <returns>Color.</returns>
        Color GetColor(string key, string defaultColorName="Black");
        /// <summary>
        /// Gets the color hexadecimal.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultColorName">Name of the default color.</param>
        /// <returns>System.String.</returns>
        string GetColorHex(string key, string defaultColorName="Black");
        /// <summary>
        /// Gets the size.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultSize">The default size in case the 'size' is not in the localization dictionary.</param>
        int GetSize(string key, int defaultSize=1);
        /// <summary>
        /// Gets the dark primary text color.
        /// </summary>
        /// <returns>Color.</returns>
        Color PrimaryTextColour();
        /// <summary>
        /// Gets the divider line color for the list views.
        /// </summary>
        /// <returns>Color.</returns>
        Color DividerColour();
        /// <summary>
        /// Gets the dark primary color, usually the equivalent of black color.
        /// </summary>
        /// <returns>Color.</returns>
        Color DarkPrimaryColour();
        /// <summary>
        /// Gets the seed color for the application
        /// at the moment we have the primary color as seed and build the 'MaterialPrimaryColor', 
        /// 'MaterialDarkPrimaryColor' and 'MaterialLightPrimaryColor'.
        /// </summary>
        /// <returns>Color.</returns>
        Color PrimaryColour();
        /// <summary>
        /// This method should return the max characters required on an entry, for example in the user login screen.
        /// </summary>
        /// <param name="entryKey">The entry unique id.</param>
        int GetEntryMaxLength(string entryKey);
    }
}
