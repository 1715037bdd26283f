/*
 * XML-mapped fields shared by the preamble and logout replies. SsoUrl models elements that hold a
 * URL as text plus a binding attribute.
 */
using System.Xml.Serialization;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Communication.Sso
{
	public class SsoResponse
	{
		[XmlElement("host")]
		public string Host { get; set; }
		[XmlElement("service")]
		public string Service { get; set; }
		[XmlElement("version")]
		public string Version { get; set; }
		[XmlElement("created")]
		public string CreatedDateTimeStr { get; set; }
		[XmlElement("ssoMethod")]
		public string SsoMethod { get; set; }
		[XmlElement("redirectUrl", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public SsoUrl RedirectUrl { get; set; }

		/// <summary>
		/// SsoMethod selects the protocol. At most one of UseGln and UseSaml2 is true, and both are
		/// false for any other or missing value.
		/// </summary>
		public bool UseGln => StringUtil.EqualsInvariantIgnoreCase(SsoMethod, "gln");
		public bool UseSaml2 => StringUtil.EqualsInvariantIgnoreCase(SsoMethod, "saml2");
	}

	public class SsoUrl
	{
		[XmlAttribute("binding")]
		public string Binding { get; set; }
		[XmlText]
		public string Url { get; set; }
	}
}
