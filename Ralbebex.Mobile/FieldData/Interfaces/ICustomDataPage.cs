namespace Ralbebex.Mobile.FieldData.Interfaces
{
	/// <summary>
	/// A page that shows a field-data or summary form; navigation finds and removes these pages by this type.
	/// </summary>
	public interface ICustomDataPage
	{
	}
}
