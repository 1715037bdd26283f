/*
 * Declares the asynchronous navigation calls for the login, activation, route update and vehicle
 * safety check screens. Any data a screen needs is passed in as an argument or a callback.
 */
using System;
using System.Threading.Tasks;
using Ralbebex.Mobile.Routing.Model.Interfaces;

namespace Ralbebex.Mobile.Dvir.Interfaces
{
    public interface IDvscUiService
    {
        Task NavigateToLogin();

        Task NavigateToActivation();

        Task NavigateToRouteUpdateDetails(IRoute originalRoute, IRoute updateAppliedRoute);

        Task NavigateToAddAssetView(Action preSubmitAction = null);

        Task NavigateToAssetLifeCycleView();

        Task NavigateToAssetRepairReview();

        Task NavigateToVehicleSafetyCheckSummaryView(object viewModel);

        Task NavigateToAssetSelectionView();

        Task NavigateToSafetyCheckOptionalStartView();

        /// <summary>
        /// The inspection point arguments here and on the repair and previous defect views are
        /// typed as object, so the compiler does not check what is passed.
        /// </summary>
        Task NavigateToDefectRecordView(object inspectionPoint);

        Task NavigateToRepairDefectRecordView(object reviewablePoint);

        Task NavigateToMidTripSummaryView();

        /// <summary>
        /// Accept and reject are required callbacks, unlike the optional callbacks on
        /// NavigateToAddAssetView and NavigateToSignatureView.
        /// </summary>
        Task NavigateToReviewVehicleSafetyCheckSummaryView(Action accept, Action reject);

        Task NavigateToPreviousDefectRecordView(Object previousInspectionPoint);

        Task NavigateToSignatureView(Action ok = null);

        Task NavigateToSummaryView();

        Task NavigateToVehicleSafetyCheckView();
    }
}
