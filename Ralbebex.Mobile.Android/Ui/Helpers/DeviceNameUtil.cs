using Android.OS;

namespace Ralbebex.Mobile.Android.Ui.Helpers
{
    public static class DeviceNameUtil
    {
        /// <summary>
        /// The name a device gets until the user names it: its maker and model, as the system
        /// reports them.
        /// </summary>
        public static string GetDefaultDeviceName()
        {
            var manufacturer = Build.Manufacturer?.Trim() ?? string.Empty;
            var model = Build.Model?.Trim() ?? string.Empty;
            return model.StartsWith(manufacturer, System.StringComparison.OrdinalIgnoreCase) ? model : (manufacturer + " " + model).Trim();
        }
    }
}
