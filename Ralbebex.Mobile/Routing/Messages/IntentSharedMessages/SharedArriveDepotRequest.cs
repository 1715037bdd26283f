/*
 * Arrive-depot request serialized under root element MLW; it adds no members to the complete-depot
 * request it extends.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Messages.IntentSharedMessages
{
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "MLW", IsNullable = false)]
    public class SharedArriveDepotRequest : SharedCompleteDepotRequest, ISharedMessageEntityElement
    {
    }
}
