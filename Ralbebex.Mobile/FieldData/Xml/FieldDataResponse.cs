using System.Xml.Serialization;

namespace Ralbebex.Mobile.FieldData.Xml {
	/// <summary>
	/// Same root name as FieldDataGetProfileResponse; this shape only picks up a direct FieldData
	/// child.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute ( AnonymousType = true )]
	[System.Xml.Serialization.XmlRootAttribute ( Namespace = "", ElementName = "wGlnResponse", IsNullable = false )]
	public class FieldDataResponse {
		public FieldDataXml FieldData {
			get;
			set;
		}
	}
}
