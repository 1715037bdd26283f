/*
 * Wraps the User elements under a Users root with its TStamp attribute, and reports whether any
 * users arrived.
 */
using System.Collections.Generic;
namespace Ralbebex.Mobile.Core.Messages
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="Users", IsNullable=false)]
    public partial class SyncResponseUsers : Interfaces.ISyncResponseList
    {
        [System.Xml.Serialization.XmlElementAttribute("User", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<SyncResponseUser> User { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TStamp { get; set; }

        /// <summary>
        /// False when the list is null or empty.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasData { get { return User != null && User.Count > 0; } }
    }
}
