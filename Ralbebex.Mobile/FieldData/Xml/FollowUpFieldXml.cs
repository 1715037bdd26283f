/*
 * Binds a follow-up group (FUP element) with Type, PId and OnSelect attributes read as plain
 * strings. It holds further Field elements. Since FormFieldXml.FollowUpFields holds these groups,
 * follow-ups can nest fields that have their own follow-ups to any depth.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.FieldData.Xml {
	[System.Xml.Serialization.XmlTypeAttribute ( AnonymousType = true )]
	public class FollowUpFieldXml {
	    private List<FormFieldXml> fieldField;

        [System.Xml.Serialization.XmlAttributeAttribute ( )]
        public string Type {
            get;
            set;
        }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string PId {
			get;
			set;
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string OnSelect {
			get;
			set;
		}

		[System.Xml.Serialization.XmlElementAttribute("Field")]
		public List<FormFieldXml> Fields {
			get {
				return fieldField;
			}
			set {
				this.fieldField = value;
			}
		}
	}
}
