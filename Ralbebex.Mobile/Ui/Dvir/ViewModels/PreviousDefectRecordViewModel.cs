/*
 * Read-only view of an earlier defect on an inspection point. It exposes the point's driver notes,
 * repair notes and mechanic action with localized labels, and its OK button only closes the page
 * without saving anything.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Ui.Core;

namespace Ralbebex.Mobile.Ui.Dvir.ViewModels
{
    public class PreviousDefectRecordViewModel : DefectRecordViewModelBase
    {
        public PreviousDefectRecordViewModel(InspectionPoint inspectionPoint) : base(inspectionPoint)
        {
        }

        public override string SubmitButtonText
        {
            get
            {
                return Localization.GetString("Common_OK");
            }
        }
        
        public string DriverNotes => InspectionPoint.DriverNoteRecord;

        public string MechanicNotesLabel => Localization.GetString("Common_MechanicNotes");

        public string MechanicNotes => InspectionPoint.RepairNoteRecord;

        /// <summary>
        /// Delegates to InspectionService, so whether the mechanic section applies depends on the
        /// service's fixed check for this point.
        /// </summary>
        public bool IsMechanicActionAvailable => InspectionService.InspectionPointIsFixed(InspectionPoint);

        public string MechanicActionLabel => Localization.GetString("Common_MechanicAction");

        /// <summary>
        /// A null action is shown as empty text.
        /// </summary>
        public string MechanicAction => InspectionPoint.MechanicRepairAction ?? string.Empty;

        protected override void OnSubmit(object parameter)
        {
            Navigation.RemoveCurrentPage();
        }
    }
}
