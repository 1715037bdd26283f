/*
 * Holds a single internal constant string: the XML namespace named for field data.
 */
namespace Ralbebex.Mobile.Routing.Messages.IntentSharedMessages
{
    internal class XmlSharedMessageNamespaces
    {
        public const string NS_FIELDDATA = "com.ralbebex.mobilelink.xml.fd";
    }
}
