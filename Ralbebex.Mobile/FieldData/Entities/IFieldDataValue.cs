using System;
using System.Collections.Generic;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.FieldData.Xml;

namespace Ralbebex.Mobile.FieldData.Entities {	
	/// <summary>
	/// Data Model definition for Field Data persistence.
	/// If you add a variable or change a variable type, don't forget to update:
	/// 1. XML Serialization/Deserialization code in the correspdonding Object class.
	/// 2. Database definitions
	/// 3. Data Access Layer
	/// </summary>
	public interface IFieldDataValue: IEntityBase {
		/// <summary>
		/// Holds either a FieldId or a FormInstanceId, so the same id space serves both.
		/// </summary>
		string ParentId { get; set; }		// FieldId OR FormInstanceId
		string Value { get; set; }
		/// <summary>
		/// Owner can be a job, stop or item id; owner changes go through
		/// UpdateFieldDataValuesOwner.
		/// </summary>
		string OwnerId { get; set; }			// JobId/StopId/ItemId ect.
		bool Scanned { get; set; }
		/// <summary>
		/// Kept as one text joined with "\r\n" in storage.
		/// </summary>
		List<string> ExtValues { get; set; }	// separated by new line '\r\n'
		string Label { get; set; }
		DateTime TStamp { get; set; }
		/// <summary>
		/// Follow-up that this value opened, if any.
		/// </summary>
		IFollowUpField FollowUpField { get; set; }

		/// <summary>
		/// Get Instance instead of references to outside interfaces directly in entities b/c with scaffolding
		/// from EF you have no better way to get rid of those references. 
		/// </summary>
		/// <returns></returns>
		IFieldDataValue GetInstance(string parentId, string value, string ownerId, string linkId = null, string label = null, DateTime? tStamp = null, bool scanned = false);

		/// <summary>
		/// Copies the value under the given parent id.
		/// </summary>
		IFieldDataValue Clone(string parentId);
	}
}
