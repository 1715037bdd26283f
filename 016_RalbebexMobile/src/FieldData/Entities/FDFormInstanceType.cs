namespace Ralbebex.Mobile.FieldData.Entities
{
	public enum FDFormInstanceType {
		/// <summary>
		/// Numeric values are fixed and may be stored, so do not renumber them.
		/// </summary>
		NONE = 0, FDForm = 1, MForm = 2, OptionalForm = 3
	}
}
