/*
 * Xamarin.Forms page that receives its view model through the constructor, sets a localized title,
 * and asks the view model to load driver notes every time the page appears.
 */
using Ralbebex.Mobile.Ui.Dvir.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Dvir.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RepairDefectRecordView : DvscViewBase
    {
        public RepairDefectRecordViewModel ViewModel => (RepairDefectRecordViewModel)XViewModel;

        public RepairDefectRecordView(RepairDefectRecordViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
            Title = Localization.GetString("PageTitle_RepairDefectRecord", false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on each appearance rather than once in the constructor, so the notes are
            // reloaded when the user returns to this page.
            ViewModel.LoadDriverNotes();
        }
    }
}
