using System.Xml.Serialization;
using System.Xml.Schema;
using Ralbebex.Mobile.Routing.MessageBuilders;
using Ralbebex.Mobile.Communication.Enums;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Routing.Model.Models.Payments;

namespace Ralbebex.Mobile.Routing.Messages
{
	[System.Diagnostics.DebuggerStepThrough]
	[XmlRoot(ElementName = "MLW", IsNullable = false)]
	[XmlType(AnonymousType = true)]
	public class BaseCompleteStopRequest : StatusMessageBaseRequest
	{
		/// <summary>
		/// The parameterless constructor exists for XmlSerializer and uses Commands.None; senders
		/// pass the real command.
		/// </summary>
		public BaseCompleteStopRequest()
			: this(Commands.None)
		{
		}

		public BaseCompleteStopRequest(Commands cmd) : base(cmd)
		{
		}

		[XmlAttribute]
		public string StopType { get; set; }

		[XmlElement("ScanAudit")]
		public ScanAuditElement ScanAudit { get; set; }

		[XmlElement("Notifications")]
		public NotificationsElement Notifications { get; set; }

		/// <summary>
		/// Class to hold contact info for this stop
		/// </summary>
		[XmlElement]
		public ContactElement Contact { get; set; }

		/// <summary>
		/// The invoice for the stop
		/// </summary>
		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		public StopInvoice StopInvoice { get; set; }

		[XmlElement]
		public string SignatureNote { get; set; }

		/// <summary>
		/// Whether or not to keep the signature tab open after the stop is completed
		/// </summary>
		/// <value><c>true</c> if this instance is kept open; otherwise, <c>false</c>.</value>
		[XmlIgnore]
		public bool IsKeptOpen { get; set; }

		/// <summary>
		/// True is written as "1" and false leaves the attribute out. On read, a missing or
		/// unparsable value gives false.
		/// </summary>
		[XmlAttribute("IsKeptOpen")]
		public string IsKeptOpenXml
		{
			get => this.IsKeptOpen ? "1" : null;
			set => this.IsKeptOpen = StringUtil.ToBool(value, false);
		}

        /// <summary>
		/// Authorized signers status for this stop
		/// </summary>
		[XmlAttribute]
        public string AuthSignersStatus { get; set; }
    }

	/// <summary>
	/// Extends the base complete stop request message to add preformed job elements and person count element.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[XmlRoot(ElementName = "MLW", IsNullable = false)]
	[XmlType(AnonymousType = true)]
	public class CompleteStopRequest : BaseCompleteStopRequest
	{
		/// <summary>
		/// Commands.None is used only for deserialization; senders use the command constructor.
		/// </summary>
		public CompleteStopRequest()
			: this(Commands.None)
		{
		}

		public CompleteStopRequest(Commands cmd) : base(cmd)
		{
		}

		[XmlElement("Job")]
		public System.Collections.Generic.List<MessageJobElement> Jobs { get; set; }

		/// <summary>
		/// PersonCount and AddedByCustomer are never written to the XML.
		/// </summary>
		[XmlIgnore]
		public int PersonCount { get; set; }

		[XmlIgnore]
		public bool AddedByCustomer { get; set; }

		[XmlElement("Measures")]
		public System.Collections.Generic.List<MessageMeasuresElement> Measures { get; set; }
	}
}
