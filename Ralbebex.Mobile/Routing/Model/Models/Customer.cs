/*
 * Extends a customer location with an IsNew flag and a contact list. Both are kept out of XML, and
 * the list is also kept out of SQLite. Customers order by their Number string.
 */
using System;
using System.Collections.Generic;

using GARVEVEX.Foundation.Core.Models;

using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class Customer : CustomerLocation, IComparable
    {
        public Customer()
        {
            Contacts = new List<Contact>();
        }

        [XmlIgnore]
        public bool IsNew { get; set; }

        [XmlIgnore]
        [SQLite.Ignore]
        public List<Contact> Contacts { get; set; }

        public Int32 CompareTo(object obj)
        {
            Customer c = obj as Customer; return Number.CompareTo(c.Number);
        }
    }
}
