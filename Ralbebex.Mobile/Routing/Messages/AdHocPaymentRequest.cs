/*
 * Wraps one ad hoc payment in an MLW route request that is sent under the AdhocPayment command.
 */
namespace Ralbebex.Mobile.Routing.Messages
{
	using System.Xml.Serialization;
	using Ralbebex.Mobile.Communication.Enums;
	using Ralbebex.Mobile.Routing.Model.Models.Payments;

	[XmlRoot("MLW")]
	public class AdHocPaymentRequest : BaseRouteRequest
	{
		public AdHocPaymentRequest()
			: base(Commands.AdhocPayment)
		{ }

		[XmlElement("AdHocPayment")]
		public AdHocPayment Payment { get; set; }
	}
}
