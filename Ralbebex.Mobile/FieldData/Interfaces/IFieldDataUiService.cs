using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Core.Messages;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralbebex.Mobile.FieldData.Interfaces {
	
	/// <summary>
	/// This interface defines methods for displaying and handling field data on the client side.
	/// </summary>
	public interface IFieldDataUiService {

		/// <summary>
		/// Shows the first FieldDataForm that can be found in the local database matching the provided parameters
		/// </summary>
		/// <returns>The field data forms.</returns>
		/// <param name="action">FDA/FDI/FDH</param>
		/// <param name="level">ROUTE/JOB/STOP/ITEM</param>
		/// <param name="owner">Owner.</param>
		/// <param name="onSubmitSuccessful">On submit successful.</param>
		/// <param name="onBack">On back.</param>
		/// <param name="readOnly">If set to <c>true</c> read only.</param>
		Task ShowFieldDataForms(string action, RouteLevel level, StopTypes stopType, object owner, string ownerId, Action onSubmitSuccessful, Action onBack = null, string ownerInfo = null, bool readOnly = false, bool keepBusy = false, bool sfPresented = false, bool noSummaryFormsFound = false, string singleFormWithName = null);
		/// <summary>
		/// Shows forms for several stops in one pass.
		/// </summary>
		Task ShowFieldDataForms(string action, RouteLevel level, List<Stop> owners, Action onSubmitSuccessful, Action onBack = null, bool sfPresented = false);

		/// <summary>
		/// Shows the first FieldDataForm with the provided formName that can be found in the local database matching the provided parameters
		/// </summary>
		/// <returns>The field data form.</returns>
		/// <param name="level">ROUTE/JOB/STOP/ITEM</param>
		/// <param name="owner">Owner.</param>
		/// <param name="formName">Form name.</param>
		/// <param name="action">FDA/FDI/FDH</param>
		/// <param name="onSubmitSuccessful">On submit successful.</param>
		/// <param name="onBack">On back.</param>
		/// <param name="readOnly">If set to <c>true</c> read only.</param>
		/// <param name="singleFormOnly">If set to <c>true</c> single form only.</param>
		Task ShowFieldDataForm(string action, RouteLevel level, string formName, StopTypes stopType, object owner, string ownerId, Action onSubmitSuccessful, Action onBack = null, string ownerInfo = null, bool readOnly = false, bool singleFormOnly = false);

		/// <summary>
		/// Shows the FieldDataForm provides as an IFieldDataForm object
		/// </summary>
		/// <returns>The field data form.</returns>
		/// <param name="form">Form.</param>
		/// <param name="owner">Owner.</param>
		/// <param name="onSubmitSuccessful">On submit successful.</param>
		/// <param name="onBack">On back.</param>
		/// <param name="readOnly">If set to <c>true</c> read only.</param>
		/// <param name="singleFormOnly">If set to <c>true</c> single form only.</param>
		Task ShowFieldDataForm(IFieldDataForm form, object owner, string ownerId, Action onSubmitSuccessful, Action onBack = null, string ownerInfo = null, bool readOnly = false, bool singleFormOnly = false);
        
		/// <summary>
		/// Mobile forms are chosen by purpose and optional workflow; returnPageType is the page to
		/// return to afterwards.
		/// </summary>
		Task ShowFieldDataMobileForms(string action, RouteLevel level, object owner, string ownerId, string purposeId, Action onSubmitSuccessful, Action onBack = null, string workflowId = null, Item item = null, bool keepBusy = false, Type returnPageType = null);

		/// <summary>
		/// Decides whether the action string belongs to mobile forms rather than the classic field
		/// data path.
		/// </summary>
		bool IdentifyMobileAction(string action);

		/// <summary>
		/// Clears data for single form instance, including all fields and the follow up fields/forms spawning from the form
		/// </summary>
		/// <param name="action">FDA/FDI/FDH</param>
		/// <param name="level">ROUTE/JOB/STOP/ITEM</param>
		/// <param name="formName">Form name.</param>
		void ClearFieldDataForm(string action, RouteLevel level, string formName, string ownerId);
		/// <summary>
		/// Deletes the values of one field for one owner.
		/// </summary>
		void DeleteFieldDataValues(IFieldDataField field, string ownerId);
		/// <summary>
		/// Returns whether the back press was handled; first marks the first summary form.
		/// </summary>
		bool OnSummaryFormBackButtonPressed(Action back, bool first);
		/// <summary>
		/// Checks whether job field data exists; dependent changes which forms are counted.
		/// </summary>
		bool JobFdExists(string action, RouteLevel level, StopTypes stopType, string ownerId, bool dependent = false);
		/// <summary>
		/// Checks whether item field data exists.
		/// </summary>
		bool ItemFdExists(string action, RouteLevel level, StopTypes stopType, string ownerId);
		/// <summary>
		/// Checks whether route field data exists.
		/// </summary>
		bool RouteFDExists(string action, string ownerId);
		/// <summary>
		/// Checks whether item mobile forms exist, taking the same arguments as
		/// ShowFieldDataMobileForms.
		/// </summary>
		bool ItemFDMFExists(string action, RouteLevel level, object owner, string ownerId, string purposeId, Action onSubmitSuccessful, Action onBack = null, string workflowId = null, Item item = null);
		/// <summary>
		/// Checks whether field data has been collected for the stop.
		/// </summary>
		bool StopFDCollected(string action, Stop stop);
	}
}
