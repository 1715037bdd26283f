using System.Collections.Generic;
using System.Xml.Serialization;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Messages.IntentSharedMessages
{
    /// <summary>
    /// The stop status message shared with other apps: a copy of the request sent for the stop
    /// (same element and attribute names, so it reads the request's XML), with the stop, route,
    /// depot and driver details added.
    /// </summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "MLW", IsNullable = false)]
    public class SharedCompleteStopRequest : ISharedMessageEntityElement
    {
        [XmlAttribute] public string Cmd { get; set; }
        [XmlAttribute] public string TStamp { get; set; }
        [XmlAttribute] public string RouteId { get; set; }
        [XmlAttribute] public string RouteName { get; set; }
        [XmlAttribute] public string StopId { get; set; }
        [XmlAttribute] public string StopKey { get; set; }
        [XmlAttribute] public string StopType { get; set; }
        [XmlAttribute] public string Status { get; set; }
        [XmlAttribute] public string ReasonId { get; set; }
        [XmlAttribute] public string ReasonNote { get; set; }
        [XmlAttribute] public string Odometer { get; set; }
        [XmlAttribute] public string StopName { get; set; }
        [XmlAttribute] public string StopNumber { get; set; }
        [XmlAttribute] public string CustomerNumber { get; set; }
        [XmlAttribute] public string DriverName { get; set; }
        [XmlAttribute] public string LocationAddress { get; set; }
        [XmlAttribute] public string LocationAddress2 { get; set; }
        [XmlAttribute] public string LocationCity { get; set; }
        [XmlAttribute] public string LocationState { get; set; }
        [XmlAttribute] public string LocationPostalCode { get; set; }
        [XmlAttribute] public bool PrintReceipt { get; set; }

        [XmlElement] public SharedRouteElement Route { get; set; }
        [XmlElement] public SharedDepotElement StartDepot { get; set; }
        [XmlElement("Job")] public List<SharedMessageJobElement> Jobs { get; set; } = new List<SharedMessageJobElement>();
        [XmlElement("Measures")] public List<SharedMessageMeasureElement> Measures { get; set; }
        [XmlElement("FieldData")] public List<MessageFieldDatasElement> FieldData { get; set; }
        [XmlElement("Notifications")] public NotificationsElement Notifications { get; set; }
        [XmlElement] public ContactElement Contact { get; set; }
        [XmlElement("Extension")] public List<Extension> Extensions { get; set; }
        [XmlElement("FieldData", Namespace = XmlSharedMessageNamespaces.NS_FIELDDATA)]
        public List<SharedMessageFieldDatasElement> IntentFieldData { get; set; }
    }
}
