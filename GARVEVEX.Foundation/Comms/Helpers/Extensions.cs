/*
 * Extension helpers that turn a SupportedMIME value into its MIME string and reduce a Uri to its
 * form without the query.
 */
using System;
using GARVEVEX.Foundation.Comms.Enums;

namespace GARVEVEX.Foundation.Comms.Helpers
{
    public static class Extensions
    {
        public static string GetMimeType(this SupportedMIME mime)
        {
            switch (mime)
            {
                case SupportedMIME.ApplicationJson:
                    return "application/json";
                // Every value other than ApplicationJson maps to application/xml, including
                // ApplicationXml and any undefined cast value.
                default:
                    return "application/xml";
            }
        }

        public static string GetBaseUrl(this Uri uri)
        {
            if (uri != null)
            {
                if (string.IsNullOrEmpty(uri.Query))
                {
                    return uri.OriginalString;
                }
                else
                {
                    return uri.OriginalString.Replace(uri.Query,"");
                }    
            }
            else return "";            
        }
    }
}
