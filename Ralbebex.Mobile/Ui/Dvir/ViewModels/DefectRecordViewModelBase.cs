/*
 * Base for defect record view models: keeps the InspectionPoint given at construction, read-only
 * afterwards, and exposes its Name as the title and a localized driver-notes label.
 */
using Xamarin.Forms;
using Ralbebex.Mobile.Dvir.Model.Models;
using System.Runtime.CompilerServices;

namespace Ralbebex.Mobile.Ui.Dvir.ViewModels
{
    public abstract class DefectRecordViewModelBase : DvscViewModel
    {
        protected InspectionPoint InspectionPoint { get; }

        public string InspectionPointTitle => InspectionPoint.Name;
        public string DriverNotesLabel => Localization.GetString("Common_DriverNotes");

        public DefectRecordViewModelBase(InspectionPoint inspectionPoint)
        {
            this.InspectionPoint = inspectionPoint;
        }
    }
}
