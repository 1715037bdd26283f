using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralbebex.Mobile.SummaryForms.Interfaces
{
	/// <summary>
	/// Contains methods for displaying summary forms
	/// </summary>
	public interface ISummaryFormsUiService
	{
		/// <summary>
		/// Shows Summary Forms to be submitted/viewed
		/// </summary>
		/// <param name="action">The action that was taken</param>
		/// <param name="level">The route level at which the form should be shown</param>
		/// <param name="stopType">The type of stop, in which the summary modal will be shown for submission</param>
		/// <param name="owner">The object to which the summary belongs to can be (stop, order, good, object)</param>
		/// <param name="ownerId">The id of the owner object</param>
		/// <param name="onSubmitSuccesfull">Called after the user succesfully submitted or skipped the summary form</param>
		/// <param name="OnBack">Called if the user is navigating away from the modal</param>
		/// <param name="keepBusy">Indicates whether you want to keep the 'Busy' flag of the app to True,
		/// If true, then you need to set the app to busy(false) at your side</param>
		Task<bool> ShowSummaryForms(string action, RouteLevel level, StopTypes stopType,
			object owner,
			string ownerId,
			Action onSubmitSuccesfull,
			Action OnBack,
			bool keepBusy = false);

		/// <summary>
		/// Shows the summary forms for each of the given stops
		/// </summary>
		/// <param name="action">The action that was taken</param>
		/// <param name="level">The route level at which the form should be shown</param>
		/// <param name="owners">The stops owning the summary forms</param>
		/// <param name="onSubmitSuccessful">Called after the user succesfully submitted or skipped the summary form</param>
		/// <param name="onBack">Called if the user is navigating away from the modal</param>
		Task ShowSummaryForms(string action, RouteLevel level, List<Stop> owners, Action onSubmitSuccessful, Action onBack = null);
	}
}
