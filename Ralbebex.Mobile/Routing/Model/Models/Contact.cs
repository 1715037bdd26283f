/*
 * Holds contacts with names, email, phone, password and a list of authorization ids. In memory the
 * ids are a list. In XML they travel as one semicolon-joined string through AuthorizationIdsXml,
 * and copying goes through that string too. The Contacts container starts with an empty list and
 * passes an owner id to every contact in InitializeDbIds. It clones contacts one at a time under a
 * new owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Ralbebex.Mobile.Routing.Model.Interfaces;

using System.Xml.Serialization;
using GARVEVEX.Foundation.Core.Models;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class Contacts
    {
        /// <summary>
        /// Add does no null check, so it relies on this list, or on Clear, to provide one.
        /// </summary>
        public Contacts() { ContactList = new List<Contact>();  }    
        /// <summary>
        /// All contact infors for this step
        /// </summary>
        [XmlElement("Contact", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<Contact> ContactList { get; set; }

        public bool HasContacts { get { return ContactList != null && ContactList.Any(); } }

        public void InitializeDbIds(string ownerId)
        {
            if (HasContacts)
            {
                ContactList.ForEach(obj => obj.InitializeDbIds(ownerId));
            }
        }

        public void Add(Contact contact)
        {
            ContactList.Add(contact);
        }

        public void Clear()
        {
            // Recreates the list if it was set to null, so Add works afterwards.
            if (ContactList == null) ContactList = new List<Contact>();
            else ContactList.Clear();
        }

        public static Contacts CloneContacts(Contacts src, string ownerId)
        {
            Contacts newContacts = null;
            // A null or empty source yields null rather than an empty Contacts.
            if (src != null && src.HasContacts)
            {
                newContacts = new Contacts();
                newContacts.ContactList = new List<Contact>();
                src.ContactList.ForEach(c =>
                {
                    var newContact = c.CloneContact(ownerId);
                    newContacts.ContactList.Add(newContact);
                });
            }
            return newContacts;
        }
    }


    public class Contact : OwnedEntityBase, IComparable, IContact
    {
        [XmlAttribute("Id")]
        public string ContactId { get; set; }
        [XmlAttribute("FName")]
        public string FirstName { get; set; }
        [XmlAttribute("LName")]
        public string LastName { get; set; }
        [XmlAttribute("Email")]
        public string Email { get; set; }
        [XmlAttribute("PNum")]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Reading joins the ids with ';', so ["A","B"] becomes "A;B" and a null list becomes "".
        /// Writing splits the string into a new list. It carries no SQLite.Ignore, so this string
        /// form stays visible to SQLite while the list itself is ignored.
        /// </summary>
        [XmlAttribute("AuthorizationIds")]
        public string AuthorizationIdsXml
        {
            get
            {
                if (AuthorizationIds == null) return "";
                return String.Join(";", AuthorizationIds);
            }
            set
            {
                UpdateAuthorizationIds(value);
            }
        }

        [XmlAttribute]
        public string  Password { get; set; }

        [XmlIgnore]
        public bool   IsNew { get; set; }

        [XmlIgnore]
        [SQLite.Ignore]
        public List<string> AuthorizationIds { get; private set; }

        /// <summary>
        /// Inserts the space only when a first name exists. "Ann" and "Lee" give "Ann Lee", a
        /// missing first name gives "Lee", and a missing last name gives "Ann " with a trailing
        /// space.
        /// </summary>
        public string FullName
        {
            get
            {
                StringBuilder sb = new StringBuilder(FirstName ?? "");
                if (sb.Length > 0) sb.Append(" ");
                sb.Append(LastName ?? "");
                return sb.ToString();
            }
        }

        /// <summary>
        /// A null or empty string sets the list to null, so an empty list round-trips to null;
        /// "A;;B" keeps the empty entry and yields three ids.
        /// </summary>
        private void UpdateAuthorizationIds(string ids)
        {
            if (!String.IsNullOrEmpty(ids))
            {
                AuthorizationIds = ids.Split(';').ToList<string>();
            }
            else
            {
                AuthorizationIds = null;
            }
        }

        #region Public mehthods
        public Contact CloneContact(string ownerId)
        {
            var newContact = CopyContact(this, new Contact());
            newContact.InitializeDbIds(ownerId);
            return newContact;
        }

        /// <summary>
        /// Copies data fields into an existing contact, but not its ids. The authorization ids pass
        /// through their string form, so the target gets its own list.
        /// </summary>
        public static Contact CopyContact(Contact from, Contact to)
        {
            to.ContactId = from.ContactId;
            to.FirstName = from.FirstName;
            to.LastName = from.LastName;
            to.Email = from.Email;
            to.PhoneNumber = from.PhoneNumber;
            to.IsNew = from.IsNew;
            to.Password = from.Password;
            to.AuthorizationIdsXml = from.AuthorizationIdsXml;
            return to;
        }

        /// <summary>
        /// Compares ContactId first, then names, email, phone, password and the joined
        /// authorization ids with culture-sensitive String.Compare, and IsNew last; any argument
        /// that is not a Contact, null included, throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            Contact c = obj as Contact;
            if (c != null)
            {
                var result = String.Compare(ContactId, c.ContactId);
                if (result == 0) result = String.Compare(FirstName, c.FirstName);
                if (result == 0) result = String.Compare(LastName, c.LastName);
                if (result == 0) result = String.Compare(Email, c.Email);
                if (result == 0) result = String.Compare(PhoneNumber, c.PhoneNumber);
                if (result == 0) result = String.Compare(Password, c.Password);
                if (result == 0) result = String.Compare(AuthorizationIdsXml, c.AuthorizationIdsXml);
                if (result == 0) result = IsNew.CompareTo(c.IsNew);
                return result;
            }
            throw new ArgumentException("Contact can't be compared to other objects");
        }
        #endregion
    }
}
