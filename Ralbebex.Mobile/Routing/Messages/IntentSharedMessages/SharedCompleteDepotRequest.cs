using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Messages.IntentSharedMessages
{
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "MLW", IsNullable = false)]
    public class SharedCompleteDepotRequest : SharedCompleteStopRequest, ISharedMessageEntityElement
    {
        /// <summary>
        /// Gets or sets the reconcile items.
        /// </summary>
        /// <value>
        /// The reconcile items.
        /// </value>
        [XmlElement]
        public SharedMessagereconcileItemElement ReconcileItems { get; set; }
    }
}
