/*
 * Binds a wGlnResponse root element to a profile response whose profiles each carry field data
 * forms.
 */
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Messages;

namespace Ralbebex.Mobile.Communication.Messages {
	[XmlRoot ( Namespace = "", ElementName = "wGlnResponse", IsNullable = false )]
	public class FieldDataGetProfileResponse : GetProfileResponse<FieldDataProfile> {
	}
}
