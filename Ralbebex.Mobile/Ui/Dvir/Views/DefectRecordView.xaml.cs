/*
 * Page for a defect record: it passes its view model to the base view, loads its XAML, sets a
 * localized title, calls the view model's GetSelectedInspectionPoint, and leaves back navigation
 * to the view model.
 */
using Ralbebex.Mobile.Ui.Dvir.ViewModels;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Dvir.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefectRecordView : DvscViewBase
    {
        public DefectRecordViewModel ViewModel
        {
            get
            {
                return (DefectRecordViewModel)this.XViewModel;
            }
        }

        public DefectRecordView(DefectRecordViewModel viewModel)
            : base(viewModel)
        {
            this.InitializeComponent();
            this.Title = this.Localization.GetString("PageTitle_DefectRecord", false);
            this.ViewModel.GetSelectedInspectionPoint();
        }

        protected override bool OnNavigationBack()
        {
            // The view model's handler decides the result returned for the back press.
            return this.ViewModel.OnNavigationBackPressed();
        }
    }
}
