/*
 * Wraps the Reason elements under a Reasons root together with its TStamp attribute, and reports
 * through HasData whether at least one reason arrived.
 */
using System.Collections.Generic;
namespace Ralbebex.Mobile.Core.Messages
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="Reasons", IsNullable=false)]
    public partial class SyncResponseReasons : Interfaces.ISyncResponseList
    {
        [System.Xml.Serialization.XmlElementAttribute("Reason", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<SyncResponseReason> Reason { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TStamp { get; set; }

        /// <summary>
        /// False both when the list is absent (null) and when it is empty.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasData { get { return Reason != null && Reason.Count > 0; } }

    }
}
