/*
 * A contact that also records whether it was modified. It can be built from an existing contact or
 * cloned for a new owner.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class Signee : Contact
    {
        [XmlAttribute(DataType = "boolean")]
        public bool IsModified { get; set; }

        public Signee()
        {
        }

        public Signee(Contact contact)
        {
            Contact.CopyContact(contact, this);
        }

        public Signee CloneSignee(string ownerId)
        {
            // IsModified is set explicitly after the contact fields are copied, and then ids for
            // ownerId are assigned.
            Signee cloned = Contact.CopyContact(this, new Signee()) as Signee;
            cloned.IsModified = this.IsModified;
            cloned.InitializeDbIds(ownerId);
            return cloned;
        }
    }
}
