/*
 * Logout reply. SessionAlreadyClosed is never read from XML; only the already-closed-session fault
 * path sets it.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Communication.Sso
{
	public class SsoLogoutResponse : SsoResponse
	{
		[XmlIgnore]
		public bool SessionAlreadyClosed { get; set; }
	}
}
