namespace Ralbebex.Mobile.FieldData.Entities
{
	public enum FormState {
		/// <summary>
		/// Numeric values are fixed and may be stored, so do not renumber them.
		/// </summary>
		NONE = 0, Draft = 1, Submitted = 2, Sent = 3
	}
}
