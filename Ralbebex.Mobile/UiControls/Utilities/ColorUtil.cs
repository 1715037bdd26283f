using Xamarin.Forms;

namespace Ralbebex.Mobile.UiControls.Utilities
{
    public static class ColorUtil 
    {
        /// <summary>
        /// Determines a lighter gradient from a given color
        /// </summary>
        /// <param name="color">the color</param>
        /// <param name="ratio">Defines the gradient between 0 and 1</param>
        public static Color LighterColor(Color color, double ratio)
        {
            // A ratio outside (0, 1] returns the color unchanged; 1 gives white.
            if ((ratio <= 0) || (ratio > 1))
                return color;

            // Moves each channel toward 1 by the ratio, e.g. R 0.2 with ratio 0.5 gives 0.2 + 0.8
            // * 0.5 = 0.6. Alpha is kept.
            var red = (1 - color.R) * ratio + color.R;
            var green = (1 - color.G) * ratio + color.G;
            var blue = (1 - color.B) * ratio + color.B;
            return Color.FromRgba(red, green, blue, color.A);
        }

        /// <summary>
        /// Determines a darker gradient from a given color.
        /// </summary>
        /// <param name="color">the color</param>
        /// <param name="ratio">The darker ratio. Must be between 0 and 1</param>
        public static Color DarkerColor(this Color color, double ratio)
        {
            // A ratio outside (0, 1] returns the color unchanged; 1 gives black.
            if ((ratio <= 0) || (ratio > 1))
                return color;

            // Scales each channel toward 0, e.g. R 0.8 with ratio 0.25 gives 0.8 - 0.2 = 0.6.
            // Alpha is kept.
            var red = color.R - ratio * color.R;
            var green = color.G - ratio * color.G;
            var blue = color.B - ratio * color.B;

            return Color.FromRgba(red, green, blue, color.A);
        }
    }
}
