using System;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.FieldData.Xml;

namespace Ralbebex.Mobile.FieldData.Entities {	
	/// <summary>
	/// Interface defining the format of the data exchanged between Server (LLS) and FieldData applications.
	/// If you add a variable or change a variable type, don't forget to update:
	/// 1. XML Serialization/Deserialization code in the correspdonding Object class.
	/// 2. Database definitions
	/// 3. Data Access Layer
	/// </summary>
	public interface IFieldDataFormInstance : IEntityBase {
		string OwnerId { get; set; }
		/// <summary>
		/// Used for a master job to reach its DataArea.
		/// </summary>
		string OwnerDbId { get; set; }				// field for master job to get the DataArea
		/// <summary>
		/// Links this instance to its parent record.
		/// </summary>
		string ParentId { get; set; }
		string FormId { get; set; }
		string FormName { get; set; }
		string FormAction { get; set; }
		FDFormInstanceType FormType { get; set; }
		FormState FormState { get; set; }
		DateTime Started { get; set; }
		DateTime LastChange { get; set; }
	}
}
