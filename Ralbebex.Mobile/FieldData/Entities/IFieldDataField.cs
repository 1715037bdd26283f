using System;
using System.Collections.Generic;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.FieldData.Xml;
using Ralbebex.Mobile.Core.Messages;

namespace Ralbebex.Mobile.FieldData.Entities {    
	//####################################################################################################
	//##### Data Definition interface
	//####################################################################################################
	/// <summary>
	/// Interface defining the format of the data exchanged between Server (LLS) and FieldData applications.
	/// If you add a variable or change a variable type, don't forget to update:
	/// 1. XML Serialization/Deserialization code in the correspdonding Object class.
	/// 2. Database definitions
	/// 3. Data Access Layer
	/// </summary>
	public interface IFieldDataField: IEntityBase {
		/// <summary>
		/// Key of this field definition; values, settings and follow-up fields refer back to it
		/// through their ParentId.
		/// </summary>
		string FieldId { get; set; }                // EF: Navigation Property
		/// <summary>
		/// The form or follow-up that holds this field; Clone takes a new value for it so a copy
		/// can hang under another parent.
		/// </summary>
		string ParentId { get; set; }                // EF: Navigation Property
		bool Repeatable { get; set; }
		bool ReadOnly { get; set; }
		int Sequence { get; set; }
		string Name { get; set; }
		string Validation { get; set; }
		string ValidateOn { get; set; }
		string Type { get; set; }
		string RequiredValue { get; set; }
		string Default { get; set; }        //Default text placed on control
		/// <summary>
		/// Named Text rather than after the button property because of a name clash with EF, so
		/// keep this name when mapping.
		/// </summary>
		string Text { get; set; }            // Mapped onto CommandButton.Text (variable name clash with EF!)
		/// <summary>
		/// Sets padding: numeric input is right justified to this width, blank or alphanumeric
		/// input is left justified.
		/// </summary>
		int? MinSize { get; set; }            //Numeric character right justified.  Blanks or Alphanumeric are Left Justified.
		int? MaxSize { get; set; }            //Maximum size for string.
		bool AllowManual { get; set; }        //Allow manual data entry for barcode..
		int? MinVal { get; set; }
		int? MaxVal { get; set; }
		string MinValText { get; set; }
		string MaxValText { get; set; }
		bool VerifySingleItem { get; set; }
		/// <summary>
		/// Read-only and derived, so it is not part of the exchanged or stored data.
		/// </summary>
		bool HasImageBase { get; }
		/// <summary>
		/// Items are split on "~", so an item text cannot itself hold that character.
		/// </summary>
		string ComboBoxData { get; set; }	// Data for combobox items separated with a "~" character.
		/// <summary>
		/// Unspecified means -1, not null or zero.
		/// </summary>
		int? NumRows { get; set; }			// Number of rows to display in field, default is unspecified (-1).
		/// <summary>
		/// Stored as an int in SQL; when this is false the stored Xpos is -1.
		/// </summary>
		bool UseExplicitLayout { get; set; }		// Bool to convert down to int (in sql table we need Xpos -1 when UseExplicit is false).
		int Xpos { get; set; }
		int Ypos { get; set; }
		int Width { get; set; }
		int Height { get; set; }
		string Alignment { get; set; }
		string ValidChars { get; set; }
		bool IsDateControl { get; set; }
		bool IsBlank { get; set; }
		DateTime MinimumDate { get; set; }
		DateTime MaximumDate { get; set; }
		string Offset { get; set; }
		string Description { get; set; }	// Currently only used to hold the path to a Pdf document so it can be loaded in an iframe.
		/// <summary>
		/// Derived from the Alignment bitmask, flag 1024.
		/// </summary>
		bool Scannable { get; set; }		// if bitmask of the Alignment Field is 1024
		bool ShowFullHeight { get; set; }
		string LinkId { get; set; }			// the tag of the parameter it is linked to
		/// <summary>
		/// Derived from LinkId split on ';', so it follows any change to LinkId and has no setter.
		/// </summary>
		List<string> LinkIdValues { get; }	// the list of links, split from LinkId by ';'
		bool UseWorkflowItems { get; set; } // if enabled, combobox field will was updated using workflow items for defined parameter (to get available items) and workflow results for actual workflow

		#region SPECIFIC TO FOLLOW-UP FIELDS ###################################################################

		/// <summary>
		/// Alignment bitmask flag 256; allows adding follow-ups while verifying.
		/// </summary>
		bool AllowAddOnVerify { get; set; }		// if bitmask of the Alignment Field is 256 - if true, adding FUP during verification is allowed
		/// <summary>
		/// Alignment bitmask flag 512.
		/// </summary>
		bool AllowDuplicates { get; set; }		// if bitmask of the Alignment Field is 512
		/// <summary>
		/// Alignment bitmask flag 2048.
		/// </summary>
		bool WarnIfEmpty { get; set; }			// if bitmask of the Alignment Field is 2048
		/// <summary>
		/// Alignment bitmask flag 32768.
		/// </summary>
		bool SupportDuplicateScan { get; set; }	// if bitmask of the Alignment Field is 32768
		#endregion

		#region SPECIFIC TO IMAGE FIELDS #######################################################################
		/// <summary>
		/// Pattern to process images by.
		/// </summary>
		string IncludePattern { get; set; }	// IMAGES ONLY.
		/// <summary>
		/// Used only by image fields, together with IncludePattern.
		/// </summary>
		string ExcludePattern { get; set; }   // IMAGES ONLY.  
		#endregion
		
		/// <summary>
		/// List of entered/defined values of current field
		/// </summary>
		List<IFieldDataValue> FieldValues { get; set; }

		/// <summary>
		/// The FieldDataValues list contains the settings ("Sett", "Warn" and "Size") for the image
		/// </summary>
		List<IFieldDataValue> FieldSettings { get; set; }

		/// <summary>
		/// List of Follow Up fields
		/// </summary>
		List<IFollowUpField> FollowUpFields { get; set; }				// List of related FollowUpFields, returned from server


		/// <summary>
		/// Creates an instance of IFieldDataField object from a FormFieldXml object
		/// </summary>
		/// <param name="field"></param>
		/// <param name="parentId"></param>
		/// <returns></returns>
		IFieldDataField FromXml(FormFieldXml field, string parentId);

		/// <summary>
		/// Creates an instance of IFieldDataField object from a MobileFormXml object
		/// </summary>
		/// <param name="field"></param>
		/// <param name="parentId"></param>
		/// <param name="ignoreLinkId"></param>
		/// <param name="useExplicitLayout"></param>
		/// <returns></returns>
		IFieldDataField FromMobileElement(MobileFormElementXml field, string parentId, bool ignoreLinkId, bool useExplicitLayout);
		/// <summary>
		/// Copies the definition under the given parent id.
		/// </summary>
		IFieldDataField Clone(string parentId);
		/// <summary>
		/// Compares against the Type string.
		/// </summary>
		bool IsType(string type);
	}
}
