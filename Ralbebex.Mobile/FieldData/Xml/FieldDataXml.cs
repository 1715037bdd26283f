/*
 * Binds a FieldData element to its list of Form children.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.FieldData.Xml {
	[System.Xml.Serialization.XmlRootAttribute ( Namespace = "", ElementName = "FieldData", IsNullable = false )]
	public class FieldDataXml {
		[System.Xml.Serialization.XmlElementAttribute ( "Form" )]
		public List<FieldDataFormXml> Forms {
			get {
				return forms;
			}
			set {
				forms = value;
			}
		}

		/// <summary>
		/// Forms reads and writes this private auto-property. XmlSerializer sees only the public
		/// Forms.
		/// </summary>
		private List<FieldDataFormXml> forms {
			get;
			set;
		}
	}
}
