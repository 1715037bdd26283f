/*
 * Binds one field data form: its attributes plus its child Field elements. Typed values are kept
 * in XmlIgnore properties and paired with string attribute properties that convert on get and set.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Ralbebex.Mobile.FieldData.Constants;
using Ralbebex.Mobile.Routing.Model.Enums;

namespace Ralbebex.Mobile.FieldData.Xml {
	[System.Xml.Serialization.XmlTypeAttribute ( AnonymousType = true )]
	public class FieldDataFormXml {

	    /// <summary>
	    /// Action stays FormActions.NONE when the Action attribute is absent.
	    /// </summary>
	    private string _action = FormActions.NONE;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
			get;
			set;
		}

		[System.Xml.Serialization.XmlAttributeAttribute ( DataType = "int" )]
        public int Level {
			get;
			set;
		}

        [System.Xml.Serialization.XmlIgnore()]
        public StopTypes StopType {
            // Parses StopTypeText on every read. Empty text gives StopTypes.NONE, non-numeric text
            // makes int.Parse throw, and "3" yields (StopTypes)3.
            get {
                if ( string.IsNullOrEmpty(StopTypeText))
                    return StopTypes.NONE;
                return (StopTypes) int.Parse ( StopTypeText );
            }
            // Writes the numeric text, so setting a stop type and reading StopTypeText gives, for
            // example, "3".
            set { StopTypeText = ( (int) value ).ToString (); }
        }

        [System.Xml.Serialization.XmlAttributeAttribute ( AttributeName = "StopType" )]
        public string StopTypeText { get; set; }

	    [XmlAttribute]
	    public string Action
	    {
	        get
	        {
	            return _action;
	        }
            set
            {
                _action = value;
            }
	    } 

	    [XmlIgnore]
		public int? Use {
			get;
            set;
        }

		[System.Xml.Serialization.XmlAttributeAttribute ( AttributeName = "Use" )]
		public string UseAsText {
			// A null Use omits the attribute on write. Empty text reads back as null, and
			// non-numeric text throws.
			get {
				if ( !Use.HasValue ) return null;
				return Use.ToString ( );
			}
			set {
				Use = string.IsNullOrEmpty ( value ) ? (int?) null : int.Parse ( value );
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute ( )]
		public string ConditionExpression {
			get;
			set;
		}

		[System.Xml.Serialization.XmlElementAttribute ( "Field" )]
		public List<FormFieldXml> Fields {
            get { return fieldField; }
            set { fieldField = value; }
		}

	    private List<FormFieldXml> fieldField;
	}
}
