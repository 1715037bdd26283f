using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.FieldData.Xml;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Core.Messages;
using System.Collections.Generic;

namespace Ralbebex.Mobile.FieldData.Interfaces {
	/// <summary>
	/// This interface defines FieldData related methods for manipulating the local database.
	/// </summary>
	public interface IFieldDataSqlService {

		/// <summary>
		/// Gets gield data forms.
		/// </summary>
		/// <returns>The field data forms.</returns>
		/// <param name="formAction">FDA, FDH, FDI</param>
		/// <param name="level">stop/item/job</param>
		/// <param name="ignoreExpression">if true, does not run the form expressions (used to identify if the jf/if/fd apps should show the procede button in summary screens) </param>
		/// <param name="stopType">D or P..</param>
		List<IFieldDataForm> GetFieldDataForms(string formAction, RouteLevel level, StopTypes stopType, string ownerId, bool ignoreExpression = false, bool doNotFillFields = false);
		/// <summary>
		/// Selects by purpose instead of stop type; this is the lookup used for mobile forms.
		/// </summary>
		List<IFieldDataForm> GetFieldDataForms(string formAction, RouteLevel level, string ownerId, string purposeId);
		/// <summary>
		/// Selects the forms bound to the given workflow.
		/// </summary>
		List<IFieldDataForm> GetFormsByWorkflowId(string formAction, RouteLevel level, string ownerId, string workflowId);

		/// <summary>
		/// Looks up a single form by name within action, level and stop type.
		/// </summary>
		IFieldDataForm GetFieldDataFormByName(string action, RouteLevel level, StopTypes stopType, string ownerId, string formName);
		/// <summary>
		/// Looks up by the server-side form key and purpose, not by name.
		/// </summary>
		IFieldDataForm GetFieldDataFormByKey(string action, string ownerId, RouteLevel level, string purposeId, string formKey);

		/// <summary>
		/// Gets the field data fields for the parent form iD.
		/// </summary>
		/// <returns>The field data fields.</returns>
		/// <param name="getFollowUpFields">If set to <c>true</c> get follow up fields.</param>
		List<IFieldDataField> GetFieldDataFields(string parentId, string ownerId, bool getFollowUpFields = true);

		#region Follow Up Fields #############################################################################

		/// <summary>
		/// Gets Follow Up Field by OnSelect.
		/// </summary>
		/// <returns>The follow up by on select.</returns>
		/// <param name="onSelect">On select.</param>
		IFollowUpField GetFollowUpByOnSelect(string parentId, string ownerId, string onSelect);
		/// <summary>
		/// Get Follow Up by PId
		/// </summary>
		/// <returns>The follow up by p identifier.</returns>
		/// <param name="pid">Pid.</param>
		IFollowUpField GetFollowUpByPid(string parentId, string ownerId, string pid);

		/// <summary>
		/// Needs both the value id and the entered value, because the follow-up depends on what was
		/// picked.
		/// </summary>
		IFollowUpField GetFollowUpByValueId(string parentId, string ownerId, string valueId, string value);
		#endregion

		#region Field Values ################################################################################
		/// <summary>
		/// Looks up by the value text, so with duplicate texts the result is not fixed by this
		/// contract.
		/// </summary>
		IFieldDataValue GetFieldDataValue(string value);
		/// <summary>
		/// Values are scoped by both parent and owner; the same field gives different values per
		/// job, stop or item.
		/// </summary>
		List<IFieldDataValue> GetFieldDataValues(string parentId, string ownerId);
		/// <summary>
		/// Returns values with field type and name so they can be shown again without loading the
		/// form.
		/// </summary>
		List<IFieldDataValueWithType> GetFieldDataValuesByOwner(string ownerId);
		/// <summary>
		/// Moves values to a new owner id, so they stay reachable when an owner's id changes.
		/// </summary>
		void UpdateFieldDataValuesOwner(string oldOwnerId, string newOwnerId);
		#endregion

		#region Field Settings ###############################################################################

		/// <summary>
		/// Gets field settings for a parent id.
		/// </summary>
		/// <returns>Field settings as a list of IFieldDataValue objects.</returns>
		List<IFieldDataValue> GetFieldDataSettings(string parentId);

		#endregion

		#region FIELD DATA IMAGES ############################################################################
		/// <summary>
		/// Loads the full image bytes.
		/// </summary>
		IFieldDataImage GetFieldDataImage(string entityId);
		/// <summary>
		/// Loads only the thumbnail for light listing.
		/// </summary>
		IFieldDataImage GetFieldDataImageThumb(string entityId);
		/// <summary>
		/// Returns all images of one owner.
		/// </summary>
		List<IFieldDataImage> GetFieldDataImages(string ownerId);
		#endregion
		
		#region SAVE Field Data ##############################################################################
		/// <summary>
		/// Saves a form received from the server as XML.
		/// </summary>
		void SaveFieldDataForm(FieldDataFormXml form);
		/// <summary>
		/// Saves a mobile form received as XML.
		/// </summary>
		void SaveFieldDataForm(MobileFormXml form);
		/// <summary>
		/// Saves a form already built as an entity.
		/// </summary>
		void SaveFieldDataForm(IFieldDataForm form);
		
		/// <summary>
		/// Saves a list; the single overload below saves one field.
		/// </summary>
		void SaveFieldDataFields(List<IFieldDataField> fields);
		void SaveFieldDataField(IFieldDataField field);

		/// <summary>
		/// Saves one follow-up field definition.
		/// </summary>
		void SaveFollowUpField(IFollowUpField fup);
		void SaveFollowUpFields(List<IFollowUpField> fups);

		#region Field Values ################################################################################
		/// <summary>
		/// Saves entered values in one call.
		/// </summary>
		void SaveFieldDataValues(List<IFieldDataValue> values);
		void SaveFieldDataValue(IFieldDataValue value);
		#endregion

		#region Images #######################################################################################
		void SaveFieldDataImages(List<IFieldDataImage> values);
		/// <summary>
		/// Stores the image bytes along with the thumbnail.
		/// </summary>
		void SaveFieldDataImage(IFieldDataImage value);
		#endregion
		#endregion

		#region DELETE Field Data ############################################################################
		
		/// <summary>
		/// Deletes all field data associated with the parent formId
		/// </summary>
		void DeleteAll();

		#region Field Values ################################################################################
		/// <summary>
		/// Deletes every value stored under the stop id.
		/// </summary>
		void DeleteFieldDataValues(string stopId);
		/// <summary>
		/// Narrower than the stop-wide delete: only values under this parent for this owner.
		/// </summary>
		void DeleteFieldDataValues(string parentId, string ownerId);
		void DeleteFieldDataValue(IFieldDataValue value);
		#endregion

		#region Images #######################################################################################
		/// <summary>
		/// Deletes every image stored under the stop id.
		/// </summary>
		void DeleteFieldDataImages(string stopId);
		void DeleteFieldDataImage(IFieldDataImage value);
		#endregion
		#endregion

		#region Methods used outside FieldData ###############################################################
		/// <summary>
		/// Copies a field and its data from one owner to another; fupFldId, when given, is the
		/// follow-up field to copy under.
		/// </summary>
		void CopyField(IFieldDataField field, string ownerId, string newOwnerId, string fupFldId = null);
		#endregion
	}
}
