/*
 * Binds one form field, including its choice values (CValue elements) and nested follow-up groups
 * (FUP elements). Booleans and optional integers live in XmlIgnore properties. XmlSerializer
 * reaches them through string attribute properties that parse on set and format on get. The
 * constructor seeds CanReview as true and ReadOnly as false, so fields keep those values when the
 * attributes are absent.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System;
using System.Globalization;

namespace Ralbebex.Mobile.FieldData.Xml {
	[System.Xml.Serialization.XmlTypeAttribute ( AnonymousType = true )]
	public class FormFieldXml {
		private List<string> cValueField;
		private List<FollowUpFieldXml> fUPField;

		[System.Xml.Serialization.XmlAttributeAttribute ( DataType = "int" )]
		public int Id {
			get;
			set;
		}

		[System.Xml.Serialization.XmlAttributeAttribute ( )]
		public string Name {
			get;
			set;
		}

		[System.Xml.Serialization.XmlAttributeAttribute ( )]
		public string Validation {
			get;
			set;
		}

		/// <summary>
		/// This attribute is matched as "validateOn" in lower camel case, unlike the other
		/// attributes.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute ( AttributeName = "validateOn" )]
		public string ValidateOn {
			get;
			set;
		}

		[System.Xml.Serialization.XmlAttributeAttribute ()]
		public string Type {
			get;
			set;
		}

		[System.Xml.Serialization.XmlAttributeAttribute ( DataType = "int" )]
		public int Sequence {
			get;
			set;
		}

		[System.Xml.Serialization.XmlAttributeAttribute ()]
		public string RequiredValue {
			get;
			set;
		}

		[System.Xml.Serialization.XmlAttributeAttribute ()]
		public string Default {
			get;
			set;
		}

		[System.Xml.Serialization.XmlIgnore ()]
		public bool CanReview {
			get;
			set;
		}

		/// <summary>
		/// Writes bool.ToString, which gives "True" or "False" rather than the lowercase text it
		/// accepts on read.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute ( AttributeName = "CanReview" )]
		[System.ComponentModel.DefaultValueAttribute ( "true" )]
		public string CanReviewAsText {
			get {
				return CanReview.ToString ();
			}
			set {
				// Lowercases first because XmlConvert.ToBoolean accepts only lowercase
				// "true"/"false" or "1"/"0". For example, "True" becomes "true" and parses. A null
				// value throws at ToLower.
				CanReview = XmlConvert.ToBoolean ( value.ToLower() );
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute ()]
		public string Text {
			get;
			set;
		}

		[System.Xml.Serialization.XmlIgnore ()]
		public bool Repeatable {
			get;
			set;
		}

		[System.Xml.Serialization.XmlAttributeAttribute ( AttributeName = "Repeat" )]
		public string RepeatAsText {
			// Writes "1" for true and omits the attribute for false. On read, "1" or "true" in any
			// case sets it.
			get {
				if ( Repeatable == false )
					return null;
				return "1";
			}
			set {
                Repeatable = XmlConvert.ToBoolean ( value.ToLower() );
			}
		}

		[System.Xml.Serialization.XmlIgnore ()]
		public int? NumRows {
			get;
			set;
		}

		/// <summary>
		/// Empty attribute text gives null, "3" gives 3, and non-numeric text makes int.Parse
		/// throw. The same rule applies to MinSize and MaxSize.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute ( AttributeName = "NumRows" )]
		public string MinRowsAsText {
			get {
				if ( NumRows.HasValue == false )
					return null;
				return NumRows.ToString ();
			}
			set {
				NumRows = string.IsNullOrEmpty ( value ) ? (int?) null : int.Parse ( value );
			}
		}

		[System.Xml.Serialization.XmlIgnore ()]
		public bool ReadOnly {
			get;
			set;
		}

		[System.Xml.Serialization.XmlAttributeAttribute ( AttributeName = "ReadOnly" )]
		[System.ComponentModel.DefaultValueAttribute ( "false" )]
		public string ReadOnlyText {
			get {
				return ReadOnly.ToString ();
			}
			set {
				ReadOnly = XmlConvert.ToBoolean ( value.ToLower() );
			}
		}

		[System.Xml.Serialization.XmlIgnore ()]
		public int? MinSize {
			get;
			set;
		}

		[System.Xml.Serialization.XmlAttributeAttribute ( AttributeName = "MinSize" )]
		public string MinSizeAsText {
			get {
				if ( MinSize.HasValue == false )
					return null;
				return MinSize.ToString ();
			}
			set {
				MinSize = string.IsNullOrEmpty ( value ) ? (int?) null : int.Parse ( value );
			}
		}

		[System.Xml.Serialization.XmlIgnore ()]
		public int? MaxSize {
			get;
			set;
		}

		[System.Xml.Serialization.XmlAttributeAttribute ( AttributeName = "MaxSize" )]
		public string MaxSizeAsText {
			get {
				if ( MaxSize.HasValue == false )
					return null;
				return MaxSize.ToString ();
			}
			set {
				MaxSize = string.IsNullOrEmpty ( value ) ? (int?) null : int.Parse ( value );
			}
		}

		[System.Xml.Serialization.XmlIgnore ()]
		public bool AllowManual {
			get;
			set;
		}

		/// <summary>
		/// With no initializer or constructor default, AllowManual is false when the attribute is
		/// absent.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute ( AttributeName = "AllowManual" )]
		public string AllowManualText {
			get {
				return AllowManual.ToString ();
			}
			set {
				// Parses the same way as CanReview; a null value throws at ToLower.
				AllowManual = XmlConvert.ToBoolean ( value.ToLower() );
			}
		}

		[System.Xml.Serialization.XmlIgnore ()]
		public int? MinVal {
			get;
			set;
		}

		[System.Xml.Serialization.XmlIgnore ()]
		public string MinValText {
			get;
			set;
		}

		[System.Xml.Serialization.XmlAttributeAttribute ( AttributeName = "MinVal" )]
		public string MinValAsText {
			get {
				if ( MinVal.HasValue == false )
					return null;
				return MinVal.ToString ();
			}
			set {
				// NumberStyles.Any accepts signs, thousands separators and parentheses in the
				// current culture. In en-US "1,000" gives 1000 and "(5)" gives -5, while a
				// non-zero fraction such as "1.5" throws. The raw text is kept in MinValText.
				MinVal = string.IsNullOrEmpty ( value ) ? (int?) null : int.Parse ( value, NumberStyles.Any );
				MinValText = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore ()]
		public int? MaxVal {
			get;
			set;
		}

		[System.Xml.Serialization.XmlIgnore ()]
		public string MaxValText {
			get;
			set;
		}

		/// <summary>
		/// Bound directly as a bool, so the attribute text must already be valid xs:boolean, such
		/// as "true" or "1". Mixed case is not lowercased first here.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool SupportDuplicateScan {
			get;
			set;
		}

		[System.Xml.Serialization.XmlAttributeAttribute ( AttributeName = "MaxVal" )]
		public string MaxValAsText {
			get {
				if ( MaxVal.HasValue == false )
					return null;
				return MaxVal.ToString ();
			}
			set {
				// Parses like MinVal and keeps the raw attribute text in MaxValText.
				MaxVal = string.IsNullOrEmpty ( value ) ? (int?) null : int.Parse ( value, NumberStyles.Any );
				MaxValText = value;
			}
		}

		/// <summary>
		/// Starts true, so a missing VerifySingleItem attribute leaves single-item verification on.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore ()]
		public bool VerifySingleItem {
			get;
			set;
		} = true;

		[System.Xml.Serialization.XmlAttributeAttribute ( AttributeName = "VerifySingleItem" )]
		[System.ComponentModel.DefaultValueAttribute ( "true" )]
		public string VerifySingleItemText {
			get {
				return VerifySingleItem.ToString ();
			}
			set {
				VerifySingleItem = XmlConvert.ToBoolean ( value.ToLower() );
			}
		}

		/// <summary>
		/// Each CValue element becomes one string, kept in document order.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute ( "CValue" )]
		public List<string> Values {
			get {
				return cValueField;
			}
			set {
				this.cValueField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute ( "FUP" )]
		public List<FollowUpFieldXml> FollowUpFields {
			get {
				return fUPField;
			}
			set {
				this.fUPField = value;
			}
		}

		/// <summary>
		/// Runs before XmlSerializer applies attributes, so these values survive only when the
		/// attributes are missing. Setting them through the text setters uses the same parsing as
		/// XML input.
		/// </summary>
		public FormFieldXml ( ) {
            CanReviewAsText = "true";
            ReadOnlyText = "false";
		}


        [XmlAttribute]
        public string ComboBoxData { get; set; }
	}
}
