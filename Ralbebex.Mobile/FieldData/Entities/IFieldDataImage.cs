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
	public interface IFieldDataImage: IEntityBase {
		string ParentId { get; set; }
		string OwnerId { get; set; }				// OwnerId GUID identifying the job
		/// <summary>
		/// Smaller copy kept apart from Image so lists can load without the full image bytes.
		/// </summary>
		byte[] ImageThumb { get; set; }
		byte[] Image { get; set; }
		string Label { get; set; }
		DateTime TStamp { get; set; }
		/// <summary>
		/// Marks a photo taken for the stop rather than for a field.
		/// </summary>
		bool IsStopPhoto { get; set; }

		/// <summary>
		/// Factory so entities need not reference outside types; TStamp is left to the
		/// implementation when null.
		/// </summary>
		IFieldDataImage GetInstance(string parentId, byte[] image, string ownerId, byte[] imageThumb = null, string label = null, DateTime? tStamp = null, bool isStopPhoto = false);
	}
}
