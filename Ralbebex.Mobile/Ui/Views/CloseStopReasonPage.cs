/*
 * Lets the user pick a reason for closing stops. The constructor hands the stop list and the
 * target routing status to the view model. The static factory resolves the page from a Unity
 * container, giving it a freshly resolved view model.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.ViewModels;
using GARVEVEX.Foundation.Ui.Controls.Pickers;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views
{
	internal class CloseStopReasonPage : ReasonSelectPage
	{
		public CloseStopReasonViewModel ViewModel
		{
			get { return XViewModel as CloseStopReasonViewModel; }
		}

		public CloseStopReasonPage(CloseStopReasonViewModel viewModel,
		                           List<Stop> stops, RoutingStatus status = RoutingStatus.Closed) : base(viewModel)
		{
			ViewModel.Stops = stops;
			ViewModel.Status = status;
		}

		/// <summary>
		/// Hides the base Resolve. The override names "viewModel", "stops" and "status" must match
		/// the constructor's parameter names, or Unity will not apply them.
		/// </summary>
		public new static CloseStopReasonPage Resolve(IUnityContainer container,
		                                              List<Stop> stops, RoutingStatus status = RoutingStatus.Closed)
		{
			return container.Resolve<CloseStopReasonPage>(
				new ParameterOverride("viewModel", container.Resolve<CloseStopReasonViewModel>()),
				new ParameterOverride("stops", stops),
				new ParameterOverride("status", status));
		}
	}
}
