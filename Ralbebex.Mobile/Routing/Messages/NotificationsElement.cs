/*
 * Describes the notification choices for a stop: groups of email, phone and text ids, plus
 * per-event Notification entries that name an action and a target address, number or text.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Messages
{
	public class NotificationsElement
	{
		[XmlElement("Emails")]
		public List<EmailsElement> Emails { get; set; }

		[XmlElement("Phones")]
		public List<PhonesElement> Phones { get; set; }

		[XmlElement("Texts")]
		public List<TextsElement> Texts { get; set; }

		/// <summary>
		/// Each entry becomes a Notification child carrying its event, action and target as
		/// attributes.
		/// </summary>
		[XmlElement("Notification")]
		public List<NotificationItemElement> Notifications { get; set; }
	}

	/// <summary>
	/// XmlRoot takes effect only when this type is the document root. Nested inside
	/// NotificationsElement, the element name comes from that class's XmlElement attribute.
	/// </summary>
	[XmlRoot(ElementName = "Emails", IsNullable = false)]
	[XmlType(AnonymousType = true)]
	public class EmailsElement
	{
		[XmlElement("Email")]
		public List<EmailIdElement> EmailIds { get; set; }
	}

	public class EmailIdElement
	{
		/// <summary>
		/// Because the id is the element's text content, each entry is written as a bare Email
		/// element holding the value.
		/// </summary>
		[XmlText]
		public string id { get; set; }
	}

	[XmlRoot(ElementName = "Phones", IsNullable = false)]
	[XmlType(AnonymousType = true)]
	public class PhonesElement
	{
		[XmlElement("Phone")]
		public List<PhoneIdElement> PhoneIds { get; set; }
	}

	public class PhoneIdElement
	{
		[XmlText]
		public string id { get; set; }
	}

	[XmlRoot(ElementName = "Texts", IsNullable = false)]
	[XmlType(AnonymousType = true)]
	public class TextsElement
	{
		[XmlElement("Text")]
		public List<TextIdElement> TextIds { get; set; }
	}

	public class TextIdElement
	{
		[XmlText]
		public string id { get; set; }
	}

	/// <summary>
	/// Each non-null string property becomes an attribute of the entry; null ones are omitted.
	/// </summary>
	public class NotificationItemElement
	{
		[XmlAttribute]
		public string Event { get; set; }
		[XmlAttribute]
		public string Action { get; set; }
		[XmlAttribute]
		public string Email { get; set; }
		[XmlAttribute]
		public string Phone { get; set; }
		[XmlAttribute]
		public string Text { get; set; }
	}
}
