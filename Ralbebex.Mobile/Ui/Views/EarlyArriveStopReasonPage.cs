using Unity;
using Unity.Resolution;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.ViewModels;

namespace Ralbebex.Mobile.Ui.Views
{
    /// <summary>
    /// This page is what we show the user if they arrive at a stop early.
    /// </summary>
    class EarlyArriveStopReasonPage : ReasonSelectPage
    {
        #region Propertys

        /// <summary>
        /// The EarlyArriveViewModel
        /// </summary>
        public EarlyArriveStopReasonViewModel ViewModel => (EarlyArriveStopReasonViewModel)XViewModel;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="viewModel">The EarlyArriveStopReasonViewModel</param>
        /// <param name="stop">The Stop that the user tried to Arrive At</param>
        public EarlyArriveStopReasonPage(EarlyArriveStopReasonViewModel viewModel, Stop stop) : base(viewModel)
        {

            // The stop is set on the view model after base(viewModel) has run, so it is null
            // during base construction.
            ViewModel.Stop = stop;

        }


        /// <summary>
        /// Initialize an EarlyArriveStopReasonPage
        /// </summary>
        /// <param name="container">The Unity Container that is used to resolve the page</param>
        /// <param name="stop">The Stop the user is trying to EarlyArrive At</param>
        /// <returns>An EarlyArriveStopReasonPage</returns>
        public static EarlyArriveStopReasonPage Resolve(IUnityContainer container, Stop stop)
        {
            // Override names must match the constructor parameters viewModel and stop; the view
            // model is resolved fresh for each page.
            return container.Resolve<EarlyArriveStopReasonPage>(
                new ParameterOverride("viewModel", container.Resolve<EarlyArriveStopReasonViewModel>()),
                new ParameterOverride("stop", stop));
        }

    }
}
