/*
 * Opens the pages of the vehicle safety check, defect, repair and asset flows by pushing them onto
 * the page navigation that Resolver returns. Simple pages are pushed by type. Pages that need data
 * first resolve their view model from the injected Unity container, passing caller values in
 * through ParameterOverride by constructor parameter name, and then resolve the view around that
 * view model. Callbacks from callers are stored on the view model before the page is shown, and
 * several summary screens reuse one summary view with different view models.
 */
using System;
using System.Threading.Tasks;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.Ui.Dvir.Views;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Ui.Views.Xaml;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Ui.Dvir.ViewModels;
using Unity;
using Unity.Resolution;
using GARVEVEX.Foundation.Ui.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Core.Utils;
using Xamarin.Forms;
using Ralbebex.Mobile.Ui.Views;

namespace Ralbebex.Mobile.Ui.Services
{
    public class DvscUiService : IDvscUiService
    {
        /// <summary>
        /// Set by Unity property injection, so it must be injected before any method that calls
        /// Container.Resolve is used.
        /// </summary>
        [Unity.Dependency] public IUnityContainer Container { get; set; }
        /// <summary>
        /// Resolved again on every access rather than stored, so each call uses whatever navigation
        /// the resolver returns at that moment.
        /// </summary>
        public IPageNavigation Navigation => Resolver.Resolve<IPageNavigation>();

        public async Task NavigateToLogin()
        {
            await Navigation.PushAsync<LoginView>();
        }

        public async Task NavigateToActivation()
        {
            await Navigation.PushAsync<ActivationView>();
        }

        public async Task NavigateToRouteUpdateDetails(IRoute originalRoute, IRoute updateAppliedRoute)
        {
            // The override names must match the constructor parameter names of the view model and
            // view. Unity matches overrides by name, so renaming a parameter would leave that
            // argument to be resolved from the container instead.
            var viewModel = Container.Resolve<RouteUpdateDetailsViewModel>(new ParameterOverride("originalRoute", originalRoute),
                new ParameterOverride("updateAppliedRoute", updateAppliedRoute));
            await Navigation.PushAsync(Container.Resolve<RouteUpdateDetailsView>(new ParameterOverride("viewModel", viewModel)));
        }

        public async Task NavigateToAddAssetView(Action acceptSignature)
        {
            var view = Resolver.Resolve<AddAssetView>();
            // The callback is placed on the view model before the push, so it is already set when
            // the page can first be used.
            view.ViewModel.PreSubmitAction = acceptSignature;
            await Navigation.PushAsync(view);
        }

        public async Task NavigateToAssetLifeCycleView()
        {

            // Shares the summary view with the mid-trip and review summaries; only the view model
            // passed in differs.
            await NavigateToVehicleSafetyCheckSummaryView(Resolver.Resolve<AssetLifeCycleSummaryViewModel>());
        }

        public async Task NavigateToAssetRepairReview()
        {
            await Navigation.PushAsync<AssetRepairReview>();
        }

        public async Task NavigateToRepairDefectRecordView(object reviewPoint)
        {
            var viewModel = Container.Resolve<RepairDefectRecordViewModel>(new ParameterOverride("point", reviewPoint));
            await Navigation.PushAsync(Container.Resolve<RepairDefectRecordView>(new ParameterOverride("viewModel", viewModel)));
        }

        public async Task NavigateToVehicleSafetyCheckSummaryView(object viewModel)
        {
            await Navigation
                .PushAsync(Container.Resolve<VehicleSafetyCheckSummaryView>(
                    new ParameterOverride("viewModel",viewModel)));
        }

        public async Task NavigateToAssetSelectionView()
        {
            // The push is posted to the main thread and not awaited, so the returned task can
            // complete before the page is shown.
            ThreadUtil.BeginInvokeOnMainThread(async () =>
            {
                await Navigation.PushAsync<SelectAssetView>();
            });
            // Only keeps the method asynchronous; it adds no waiting of its own.
            await Task.CompletedTask;
        }

        public async Task NavigateToSafetyCheckOptionalStartView()
        {
            await Navigation.PushAsync<SafetyCheckOptionalStartView>();
        }

        public async Task NavigateToDefectRecordView(object inspectionPoint)
        {
            var viewModel = Container.Resolve<DefectRecordViewModel>(
                new ParameterOverride("inspectionPoint", inspectionPoint));
            await Navigation.PushAsync(Container.Resolve<DefectRecordView>(new ParameterOverride("viewModel", viewModel)));
        }

        public async Task NavigateToMidTripSummaryView()
        {
            await NavigateToVehicleSafetyCheckSummaryView(Resolver.Resolve<VehicleSafetyCheckSummaryViewModel>());
        }

        public async Task NavigateToReviewVehicleSafetyCheckSummaryView(Action accept, Action reject)
        {
            var viewModel = Resolver.Resolve<ReviewVehicleSafetyCheckSummaryViewModel>();

            // Both callbacks are set before the shared summary view is built around this view
            // model.
            viewModel.AcceptAction = accept;
            viewModel.RejectAction = reject;

            await NavigateToVehicleSafetyCheckSummaryView(viewModel);
        }

        public async Task NavigateToPreviousDefectRecordView(object previousInspectionPoint)
        {
            var viewModel = Container.Resolve<PreviousDefectRecordViewModel>(new ParameterOverride("inspectionPoint", previousInspectionPoint));
            await Navigation.PushAsync(Container.Resolve<PreviousDefectRecordView>(new ParameterOverride("viewModel", viewModel)));
        }

        public async Task NavigateToSignatureView(Action ok = null)
        {
            var view = Resolver.Resolve<SignatureView>();
            // ok defaults to null, in which case a null callback is stored on the view model.
            view.ViewModel.AcceptUserSignature = ok;
            await Navigation.PushAsync(view);
        }

        public async Task NavigateToSummaryView()
        {
            await Navigation.PushAsync<SummaryView>();
        }

        public async Task NavigateToVehicleSafetyCheckView()
        {
            await Navigation.PushAsync<VehicleSafetyCheckView>();
        }

    }
}
