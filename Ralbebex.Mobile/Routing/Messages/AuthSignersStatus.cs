/*
 * Holds the two status strings "more" and "last".
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Messages
{
    public static class AuthSignersStatus
    {
        public const string More = "more";

        public const string Last = "last";
    }
}
