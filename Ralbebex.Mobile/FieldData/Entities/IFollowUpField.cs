using System;
using System.Collections.Generic;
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
	public interface IFollowUpField: IEntityBase {
		/// <summary>
		/// Already holds both the parent and the template field; read it as a flat list.
		/// </summary>
		List<IFieldDataField> Fields { get; set; }  // In C# Client, already contains parent *and* template field, just unroll...
		string ParentId { get; set; }        //EntityId - The parent FormId or FieldId
		/// <summary>
		/// Template form the follow-up fields come from, as opposed to its actual parent.
		/// </summary>
		string TemplateParentId { get; set; }        //EntityId - The template FormId
		string Type { get; set; }
		/// <summary>
		/// Lookup key for GetFollowUpByPid.
		/// </summary>
		string PId { get; set; }
		/// <summary>
		/// Lookup key for GetFollowUpByOnSelect.
		/// </summary>
		string OnSelect { get; set; }
		/// <summary>
		/// Lookup key for GetFollowUpByValueId, together with a value.
		/// </summary>
		string ValueId { get; set; }

		/// <summary>
		/// Creates an instance of IFollowUpField object from a FollowUpFieldXml object
		/// </summary>
		/// <param name="fup"></param>
		/// <param name="parentId"></param>
		/// <returns></returns>
		IFollowUpField FromXml(FollowUpFieldXml fup, string parentId);

		/// <summary>
		/// Keeps the current parent id.
		/// </summary>
		IFollowUpField Clone();
		/// <summary>
		/// Copies the follow-up under the given parent id.
		/// </summary>
		IFollowUpField Clone(string parentId);
	}
}
