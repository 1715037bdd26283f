/*
 * Maps a body format to its MIME type and strips the query part from a URI.
 */
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Communication.Helpers
{
	public static class Extensions
	{
		public static string GetMimeType(this SupportedMIME mime)
		{
			// Every value except ApplicationJson yields XML, including undefined values. The json
			// alias equals ApplicationJson, so it yields JSON.
			if (SupportedMIME.ApplicationJson == mime)
			{
				return "application/json";
			}

			return "application/xml";
		}

        public static string GetBaseUrl(this System.Uri uri)
        {
            if (uri == null)
            {
                return "";
            }

            if (string.IsNullOrEmpty(uri?.Query))
            {
                return uri.OriginalString;
            }

            return uri.OriginalString.Replace(uri.Query, "");
        }
	}
}
