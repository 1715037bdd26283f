/*
 * Models notification settings read from XML: a list of Notification entries, each naming an event
 * and an action with flags for email, phone and text. Separate optional lists carry email, phone
 * and text contact strings as element text. Notifications offers existence checks and lookup by
 * action, and IntializeItems assigns database ids under one owner to every entry and every contact
 * that is present.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GARVEVEX.Foundation.Core.Models;
using SQLite;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class Notifications
    {
        [XmlElement("Notification", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [Ignore]
        public List<Notification> NotificationItems { get; set; }

        [XmlElement("Emails", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [Ignore]
        public Emails Emails { get; set; }

        [XmlElement("Phones", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [Ignore]
        public Phones Phones { get; set; }

        [XmlElement("Texts", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [Ignore]
        public Texts Texts { get; set; }

        /// <summary>
        /// Same as Any with an always-true predicate: true when the list exists and has at least
        /// one entry.
        /// </summary>
        public bool Any()
        {
            return Any(_ => true);
        }

        public bool Any( Func<Notification, bool> p )
        {
            return NotificationItems != null && NotificationItems.Any( p );
        }

        /// <summary>
        /// Returns null, not an empty sequence, when there is no list. The filter is deferred, so
        /// it reflects the list as it stands when enumerated, and the match on Action is exact and
        /// case-sensitive.
        /// </summary>
        public IEnumerable<Notification> FindByAction( string action )
        {
            return NotificationItems?.Where( n => n.Action == action );
        }

        public void IntializeItems(string ownerId)
        {
            foreach(var n in NotificationItems)
            {
                n.InitializeDbIds(ownerId);
            }
            // Each contact list is initialised only when both its wrapper and its inner list
            // exist.
            if(Emails != null && Emails.EmailIds != null)
            {
                foreach (var n in Emails?.EmailIds)
                {
                    n.InitializeDbIds(ownerId);
                }
            }
            if (Phones != null && Phones.PhoneIds != null)
            {
                foreach (var n in Phones?.PhoneIds)
                {
                    n.InitializeDbIds(ownerId);
                }
            }
            if (Texts != null && Texts.TextIds != null)
            {
                foreach (var n in Texts?.TextIds)
                {
                    n.InitializeDbIds(ownerId);
                }
            }
        }
    }

    public class Emails
    {
        [XmlElement("Email", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [Ignore]
        public List<EmailId> EmailIds { get; set; }
    }

    public class EmailId : OwnedEntityBase
    {
        /// <summary>
        /// XmlText binds the element's text content rather than an attribute; ToString returns it
        /// unchanged.
        /// </summary>
        [XmlText]
        public string Text { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

    public class Phones
    {
        [XmlElement("Phone", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [Ignore]
        public List<PhoneId> PhoneIds { get; set; }
    }

    public class PhoneId : OwnedEntityBase
    {
        [XmlText]
        public string Text { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

    public class Texts
    {
        [XmlElement("Text", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [Ignore]
        public List<TextId> TextIds { get; set; }
    }

    public class TextId : OwnedEntityBase
    {
        [XmlText]
        public string Text { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

	public class Notification : 
		OwnedEntityBase
	    , IComparable
	{
        [XmlAttribute( "Event" )]
        public string EventName { get; set; }

        [XmlAttribute( "Action" )]
        public string Action { get; set; }

        /// <summary>
        /// DefaultValue(false) makes XmlSerializer leave the attribute out when the flag is false,
        /// and a missing attribute reads as false.
        /// </summary>
        [XmlAttribute( "Email", DataType = "boolean" ), DefaultValue( false )]
		public bool Email {	 get; set; }

        [XmlAttribute( "Phone", DataType = "boolean" ), DefaultValue( false ) ]
		public bool Phone { get; set; }

        [XmlAttribute( "Text", DataType = "boolean" ), DefaultValue( false ) ]
		public bool Text { get; set; }

        /// <summary>
        /// Orders by EventName. Returns -1 when obj is not a Notification or this entry has no
        /// EventName.
        /// </summary>
        public int CompareTo(object obj)
        {
            Notification n = obj as Notification;
            if (n != null && EventName != null)
            {
                return EventName.CompareTo(n.EventName);
            }
            return -1;
        }
    }

}
