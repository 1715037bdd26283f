/*
 * Builds the MLW request body for phone number verification, with command VerifyPhoneNumber (58).
 */
using System;
using System.Xml.Serialization;

using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Communication.Messages
{
	[XmlRoot(ElementName = "MLW", IsNullable = false)]
	[XmlType(AnonymousType = true)]
	public class VerifyPhoneNumberRequest : BaseRequest
	{
		/// <summary>
		/// Kept on the object only; XmlIgnore leaves it out of the sent XML.
		/// </summary>
		[XmlIgnore]
		public string Id { get; set; }

		[XmlAttribute]
		public string Action { get; set; }

		[XmlAttribute]
		public string PhoneNumber { get; set; }

		[XmlAttribute]
		public string SecretCode { get; set; }

		public VerifyPhoneNumberRequest() : base(Commands.VerifyPhoneNumber)
		{
		}
	}
}
