/*
 * Preamble reply, adding the authentication method and the URL to authenticate at. IsBasicAuth
 * tells whether that method is "basic", using StringUtil's case-ignoring equality.
 */
using System.Xml.Serialization;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Communication.Sso
{
	public class SsoPreambleResponse : SsoResponse
	{
		[XmlElement("authMethod")]
		public string AuthMethod { get; set; }
		[XmlElement("authUrl", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public SsoUrl AuthUrl { get; set; }

		public bool IsBasicAuth => StringUtil.EqualsInvariantIgnoreCase(AuthMethod, "basic");
	}
}
