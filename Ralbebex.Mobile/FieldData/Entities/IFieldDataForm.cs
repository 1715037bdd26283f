using System;
using System.Collections.Generic;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.FieldData.Xml;

using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Core.Messages;

namespace Ralbebex.Mobile.FieldData.Entities {

	/// <summary>
	/// Interface defining the format of the data exchanged between Server (LLS) and FieldData applications.
	/// If you add a variable or change a variable type, don't forget to update:
	/// 1. XML Serialization/Deserialization code in the corresponding Object class.
	/// 2. Database definitions
	/// 3. Data Access Layer
	/// </summary>
	public interface IFieldDataForm: IEntityBase {
		string FormId { get; set; }				// formId
		string Name { get; set; }                // text
		/// <summary>
		/// Stored as a TinyInt.
		/// </summary>
		RouteLevel Level { get; set; }              // '1' (stop, item, job, ect). TinyInt
		/// <summary>
		/// Stored as varchar(20), so longer actions do not fit.
		/// </summary>
		string Action { get; set; }                  // varchar(20)
		/// <summary>
		/// Stored as a single char.
		/// </summary>
		StopTypes StopType { get; set; }            // 'D' (Delivery, Pickup, ect). char
		string ConditionExpression { get; set; }
		/// <summary>
		/// Stored as a number in SQL.
		/// </summary>
		bool UseExplicitLayout { get; set; }        //Should be numeric for sql purposes.
		string ButtonConfig { get; set; }
		/// <summary>
		/// Key made by the server; it must be sent back unchanged so the entered data updates the
		/// right record.
		/// </summary>
		string FormKey { get; set; }				//Serverside key for storage of entered data. Sent back for update.
		string WorkflowId { get; set; }			// the workflow bound to this form
		string PurposeId { get; set; }			// purpose id this form
		string ActivityLabel { get; set; }		// the label in the top activity bar
		/// <summary>
		/// Derived from the form name; true only for "MOBILEFORMS".
		/// </summary>
		bool IsMFForm { get; }					// returns true if formname = "MOBILEFORMS"

		/// <summary>
		/// Navigation property filled from the field table.
		/// </summary>
		List<IFieldDataField> Fields { get; set; }  //Navigational Property.

		/// <summary>
		/// Creates an instance of IFieldDataForm object from a FieldDataFormXml object
		/// </summary>
		/// <param name="form"></param>
		/// <returns></returns>
		IFieldDataForm FromXml(FieldDataFormXml form);

		/// <summary>
		/// Creates an instance of IFieldDataForm object from a MobileChildFormXml object and the attributes of its parent form
		/// </summary>
		/// <param name="form"></param>
		/// <param name="parentForm"></param>
		/// <returns></returns>
		IFieldDataForm FromMobileForm(MobileChildFormXml form, MobileFormXml parentForm);
	}
}
