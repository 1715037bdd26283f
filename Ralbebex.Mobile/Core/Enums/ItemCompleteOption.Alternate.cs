/*
 * Item completion scope; XML holds the digit 0 for All and 1 for Selected.
 */
namespace Ralbebex.Mobile.Core.Enums
{
	public enum ItemCompleteOption
	{
		[System.Xml.Serialization.XmlEnumAttribute("0")]
		All = 0,
		[System.Xml.Serialization.XmlEnumAttribute("1")]
		Selected = 1,
	}
}
