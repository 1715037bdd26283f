/*
 * Summary view model used for review: it hides the submit and drop buttons. Once the summary list
 * loads, it asks a yes-or-no question and routes the answer to AcceptAction or RejectAction.
 */
using System;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Core;

namespace Ralbebex.Mobile.Ui.Dvir.ViewModels
{
    public class ReviewVehicleSafetyCheckSummaryViewModel : VehicleSafetyCheckSummaryViewModel
    {
        public Action AcceptAction { get; set; }

        public Action RejectAction { get; set; }

        public override bool IsSubmitButtonVisible => false;

        public override bool IsDropButtonVisible => false;

        protected override void OnAssetLifeCycleSummaryListLoaded()
        {
            // The actions are read when the dialog is built, so they must be assigned before the
            // list finishes loading.
            new YesNoDialog()
            {
                Title = "Common_VehicleSafetyCheck",
                Message = "Common_VehicleSafetyCheckExist",
                OnOk = AcceptAction,
                OnCancel = RejectAction
            }.Show();
        }
    }
}
