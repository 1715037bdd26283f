/*
 * Hex colour strings for the app, plus a parser that returns Color.FromHex for strings starting
 * with '#' and Color.Black for anything else.
 */
using System;
using Xamarin.Forms;
 
namespace Ralbebex.Mobile.UiControls.Constants
{
    public class AppColours
    {
        public const string MainBackgroundColour = "#FFFFFF";
        public const string Black = "#000000";

        public static string RalbebexBlue = "#3369E8";
        public static string Grey = "#d9d9d9";
        public static string DarkGrey = "#555555";
        public const string Separator = "#6bbcfe";
        public const String ListSeparator = "#22222222";

        public const String RalbebexGreen = "#007700";
        public const String RalbebexGreyTextColour = "#555555";
        public const String RalbebexLightGrey = "#aaaaaa";
        public const String RalbebexRed = "#E72025";

		public static Color GetColor(string str)
		{
			// Null, empty, or strings without a leading '#', such as "d9d9d9", all give black.
			if (!string.IsNullOrEmpty(str) && str[0] == '#')
			{
				return Color.FromHex(str);
			}
			return Color.Black;
		}
	}
}
