using System.Collections.Generic;
using System.Xml.Serialization;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Models.Payments;

namespace Ralbebex.Mobile.Routing.Messages.IntentSharedMessages
{
    /// <summary>
    /// A job of a shared stop message; reads the request's job element (Id, JobName, Status, Item).
    /// </summary>
    public class SharedMessageJobElement : ISharedMessageEntityElement
    {
        [XmlAttribute("Id")] public string JobId { get; set; }
        [XmlAttribute("JobName")] public string Name { get; set; }
        [XmlAttribute] public string Status { get; set; }
        [XmlAttribute] public string ReasonId { get; set; }
        [XmlAttribute] public string JType { get; set; }
        [XmlAttribute] public string PONumber { get; set; }
        [XmlAttribute] public string OrderDate { get; set; }
        [XmlElement] public JobExpectedPayment ExpectedPayment { get; set; }
        [XmlElement] public ContactElement Contact { get; set; }
        [XmlElement("Item")] public List<SharedMessageItemElement> Items { get; set; } = new List<SharedMessageItemElement>();
        [XmlElement("Measures")] public List<SharedMessageMeasureElement> Measures { get; set; }
        [XmlElement("Extension")] public List<Extension> Extensions { get; set; }
        [XmlElement("FieldData", Namespace = XmlSharedMessageNamespaces.NS_FIELDDATA)]
        public List<SharedMessageFieldDatasElement> IntentFieldData { get; set; }
    }

    /// <summary>
    /// An item of a shared stop message; reads the request's item element (Id, Key, Name, Status, Pcs).
    /// </summary>
    public class SharedMessageItemElement : ISharedMessageEntityElement
    {
        [XmlAttribute("Id")] public string ItemId { get; set; }
        [XmlAttribute] public string Key { get; set; }
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string Status { get; set; }
        [XmlAttribute] public string ReasonId { get; set; }
        [XmlAttribute] public string Description { get; set; }
        [XmlAttribute] public string Desc { get; set; }
        [XmlAttribute] public string Comment { get; set; }
        [XmlAttribute] public string PurposeId { get; set; }
        [XmlAttribute] public string ProductKey { get; set; }
        [XmlAttribute] public int Pcs { get; set; }
        [XmlIgnore] public int? OrderedPcs { get; set; }
        [XmlAttribute("OrderedPcs")]
        public string OrderedPcsStr { get => OrderedPcs?.ToString(); set => OrderedPcs = int.TryParse(value, out var v) ? v : null; }
        [XmlIgnore] public int? ActualPcs { get; set; }
        [XmlAttribute("ActualPcs")]
        public string ActualPcsStr { get => ActualPcs?.ToString(); set => ActualPcs = int.TryParse(value, out var v) ? v : null; }
        [XmlAttribute] public bool ServicedOnPallet { get; set; }
        [XmlElement] public ItemExpectedPayment ExpectedPayment { get; set; }
        [XmlElement("Measures")] public List<SharedMessageMeasureElement> Measures { get; set; }
        [XmlElement("Extension")] public List<Extension> Extensions { get; set; }
        [XmlElement("FieldData", Namespace = XmlSharedMessageNamespaces.NS_FIELDDATA)]
        public List<SharedMessageFieldDatasElement> IntentFieldData { get; set; }
    }

    public class SharedMessageMeasureElement
    {
        [XmlAttribute] public string MId { get; set; }
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string Key { get; set; }
        [XmlAttribute] public string Actual { get; set; }
        [XmlAttribute] public string Planned { get; set; }
    }

    /// <summary>
    /// A field of the field data, with its values; follow-up and repeatable fields nest in a value.
    /// </summary>
    public class SharedMessageFieldDatasElement
    {
        [XmlAttribute] public string FId { get; set; }
        [XmlAttribute] public string Name { get; set; }
        [XmlElement("Value")] public List<SharedMessageFieldDataValueElement> Values { get; set; }
    }

    public class SharedMessageFieldDataValueElement
    {
        [XmlAttribute] public string Value { get; set; }
        [XmlAttribute] public string ImageTID { get; set; }
        /// <summary>The name of the image file broadcast with the message.</summary>
        [XmlAttribute] public string File { get; set; }
        [XmlElement("FollowUp")] public List<SharedMessageFieldDatasElement> FollowUps { get; set; }
    }

    public class SharedMessagereconcileItemElement
    {
        [XmlElement("Item")] public List<SharedMessageItemElement> ReconcileItem { get; set; }
    }

    public class SharedRouteElement
    {
        [XmlAttribute] public string RouteId { get; set; }
        [XmlAttribute] public string RouteName { get; set; }
        [XmlElement] public SharedRouteKey RouteKeys { get; set; }
    }

    public class SharedRouteKey
    {
        [XmlElement("RouteKey")] public List<string> RouteKeys { get; set; }
    }

    public class SharedDepotElement
    {
        [XmlAttribute] public string DepotKey { get; set; }
        [XmlAttribute] public string DepotId { get; set; }
        [XmlAttribute] public string DepotName { get; set; }
        [XmlAttribute] public string Address { get; set; }
        [XmlAttribute] public string Address2 { get; set; }
        [XmlAttribute] public string City { get; set; }
        [XmlAttribute] public string State { get; set; }
        [XmlAttribute] public string PostalCode { get; set; }
    }
}
