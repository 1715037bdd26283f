/*
 * A subset of the same hex colour strings with the same GetColor: '#'-prefixed strings are parsed,
 * and anything else gives Color.Black.
 */
using System;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;

namespace Ralbebex.Mobile.UiControls.Constants
{
    public class ControlColours
    {
        /// <summary>
        /// These are static fields, not constants, so they can be reassigned at runtime.
        /// </summary>
        public static string Grey = "#d9d9d9";
        public static string DarkGrey = "#555555";
        public const String RalbebexLightGrey = "#aaaaaa";

        public static Color GetColor(string str)
        {
            if (!string.IsNullOrEmpty(str) && str[0] == '#')
            {
                return Color.FromHex(str);
            }
            return Color.Black;
        }
    }
}
