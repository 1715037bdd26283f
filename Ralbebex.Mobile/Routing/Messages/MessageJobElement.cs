/*
 * Defines the job elements of routing messages. Typed Mode and IsEmpty values are hidden from XML
 * and sent through string attribute properties, with an optional invoice and, in the derived
 * class, repeated items.
 */
using System.Xml.Serialization;
using System.Xml.Schema;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Model.Models.Payments;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Routing.Messages
{
	/// <summary>
	/// Common job attributes for routing messages.
	/// </summary>
	public class BaseMessageJobElement : IJobElement
	{
		[XmlAttribute("Id")]
		public string JobId { get; set; }

		[XmlAttribute]
		public string JobName { get; set; }

		[XmlAttribute]
		public string Status { get; set; }

		[XmlAttribute("Mode")]
		public string ModeXml
		{
			// ServiceModeExtension formats Mode for output. On read, a value that does not parse
			// becomes ServiceMode.None.
			get => ServiceModeExtension.ToXmlString(Mode, false);
			set => Mode = EnumUtil.Parse(value, ServiceMode.None);
		}

		[XmlIgnore]
		public ServiceMode Mode { get; set; }

		[XmlAttribute]
		public string ReasonId { get; set; }

		[XmlIgnore]
		public bool IsEmpty { get; set; }

		[XmlAttribute("IsEmpty")]
		public string IsEmptyStr
		{
			// On read, a value that cannot be parsed gives false.
			get => StringUtil.BoolToXmlTrueOrNull(IsEmpty);
			set => IsEmpty = StringUtil.ToBool(value, false);
		}

		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public JobInvoice JobInvoice { get; set; }
	}

	/// <summary>
	/// Serialization structure for routing messages.
	/// </summary>
	public class MessageJobElement : BaseMessageJobElement
	{
		/// <summary>
		/// Each item is written as a repeated Item child element.
		/// </summary>
		[XmlElement("Item")]
		public System.Collections.Generic.List<MessageItemElement> Items { get; set; }
	}
}
