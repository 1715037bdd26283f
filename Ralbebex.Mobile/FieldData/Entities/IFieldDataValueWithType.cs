using System.Collections.Generic;

namespace Ralbebex.Mobile.FieldData.Entities {
	/// <summary>
	/// This interface is a virtual data container for Field Data, to hold also some FieldData specific information
	/// that is needed to bring it back on the screen in the correct way.
	/// </summary>
	public interface IFieldDataValueWithType {
		/// <summary>
		/// Carries the field type and name with the value so a saved value can be shown again in
		/// the right control.
		/// </summary>
		string FieldType { get; set; }
		string FieldName { get; set; }
		string FieldId { get; set; }
		string Id { get; set; }
		string Value { get; set; }
		string ValueId { get; set; }
		List<string> ExtValues { get; set; }
		string Label { get; set; }
	}
}
