/*
 * Arrive-stop request serialized under root element MLW; it adds nothing to the complete-stop
 * request whose members it inherits.
 */
using Ralbebex.Mobile.Routing.Messages;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Messages.IntentSharedMessages
{
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "MLW", IsNullable = false)]
    public class SharedArriveStopRequest : SharedCompleteStopRequest, ISharedMessageEntityElement
    {
    }
}
