/*
 * Resolves named colors from the application's resource dictionary, with a fixed fallback when a
 * lookup fails. The Bind helpers attach dynamic resources instead, so views follow later
 * dictionary changes.
 */
using Xamarin.Forms;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Ui.Core.Extensions
{
    public static class ApplicationColorExtensions
    {
        public static Color GetResourceColor(this Application app, string key)
        {
            if (app.Resources.TryGetValue(key, out object color) && color is Color)
            {
                return (Color)color;
            }
            // Reached when the key is missing or its value is not a Color, so a missing theme
            // entry shows as purple.
            return Color.Purple;
        }

        public static Color GetDefaultBackgroundColor(this Application app)
        {
            return app.GetResourceColor("PrimaryBackgroundColor");
        }

        /// <summary>
        /// Evaluated on every read. It yields suffix 2 when the platform service reports a dual app
        /// and 1 otherwise, e.g. ToolbarBackgroundColor2.
        /// </summary>
        public static string ToolbarBackgroundColorName => "ToolbarBackgroundColor" + (Resolver.Resolve<IPlatformSpecificService>().IsDualApp() ? "2" : "1");
        public static Color GetToolbarBackgroundColor(this Application app)
        {
            return app.GetResourceColor(ToolbarBackgroundColorName);
        }

        public static Color GetDefaultTextColor(this Application app)
        {
            return app.GetResourceColor("TextColor");
        }

        public static TView BindResourceColor<TView>(this Application app, TView view, BindableProperty property, string key) where TView : View
        {
            // A dynamic resource re-reads the keyed value whenever it changes, such as after a
            // theme dictionary swap. The app argument is not used.
            view.SetDynamicResource(property, key);
            return view;
        }

        public static TView BindDefaultBackgroundColor<TView>(this Application app, TView view) where TView : View
        {
            return app.BindResourceColor(view, View.BackgroundColorProperty, "PrimaryBackgroundColor");
        }
    }
}
