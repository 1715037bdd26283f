/*
 * Two body formats. Xml and json are aliases of them, and GetMimeType maps each to its MIME
 * string.
 */
namespace Ralbebex.Mobile.Communication.Enums
{
	public enum SupportedMIME
	{
		ApplicationXml,
		ApplicationJson,
		Xml = ApplicationXml,
		json = ApplicationJson,
	}
}
