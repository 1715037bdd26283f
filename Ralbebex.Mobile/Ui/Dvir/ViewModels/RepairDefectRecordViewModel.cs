/*
 * Lets the user edit the driver notes on a reviewable inspection point and save them.
 * LoadDriverNotes copies the point's notes into the bindable DriverNotes property. Submitting
 * writes them back to the point and through the database service, closing the page on success or
 * offering a retry on failure.
 */
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Ui.Core;
using Ralbebex.Mobile.Ui.Core.Utils;

namespace Ralbebex.Mobile.Ui.Dvir.ViewModels
{
    public class RepairDefectRecordViewModel : DvscViewModel
    {
        ReviewableInspectionPoint ReviewableInspectionPoint { get; }
        public string ReviewInspectionPointTitle => ReviewableInspectionPoint.PointName;

        public RepairDefectRecordViewModel(ReviewableInspectionPoint point)
        {
            ReviewableInspectionPoint = point;
        }

        public virtual string DriverNotesLabel { get { return Localization.GetString("Common_DriverNotes"); } }

        /// <summary>
        /// Backing field for DriverNotes. The setter raises a property change so bound views
        /// refresh after LoadDriverNotes.
        /// </summary>
        string driverNotes = string.Empty;
        public string DriverNotes
        {
            get
            {
                return driverNotes;
            }
            set
            {
                driverNotes = value;
                OnPropertyChanged();
            }
        }

        public void LoadDriverNotes()
        {
            // A null point yields null notes instead of throwing.
            DriverNotes = ReviewableInspectionPoint?.DriverNotes;
        }

        bool SaveDriverNotes()
        {
            ReviewableInspectionPoint.DriverNotes = DriverNotes;
            // Success means the update reported at least one affected row, so zero counts as a
            // failure.
            return DatabaseService.Update(ReviewableInspectionPoint) > 0;
        }

        public override string SubmitButtonText
        {
            get
            {
                return Localization.GetString("Common_Save");
            }
        }

        protected override void OnSubmit(object parameter)
        {
            // On failure, the dialog's OK calls OnSubmit again with the same parameter, so each
            // retry saves the current notes anew. The page stays open until a save succeeds.
            if (!SaveDriverNotes())
            {
                Logger.Error($"Error saving repair defect record. DriverNotes: {DriverNotes}");

                new ConfirmationDialog
                {
                    Message = "DefectRecord_ErrorSavingDefectRecord",
                    OnOk = delegate { OnSubmit(parameter); }
                }.Show();
            }
            else
            {
                Navigation.RemoveCurrentPage();
            }
        }
    }
}
