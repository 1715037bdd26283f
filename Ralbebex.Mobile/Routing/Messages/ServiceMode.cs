/*
 * Lists the service modes. None comes first, so it is the enum's default value of zero.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Messages
{
    public enum ServiceMode
    {
        None,

        Manual,

        Scan,

        Geosensing
    }
}
