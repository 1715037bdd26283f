namespace Ralbebex.Mobile.Ui.FieldData.Constants
{
    public class PropertyValues
	{
		/// <summary>
		/// Placeholder text for an unset property value, not a null.
		/// </summary>
		public const string NONE = "<none>";
	}
}
