/*
 * Page code-behind that passes its defect-record view model to the base page, loads the compiled
 * XAML and sets a localized title.
 */
using Ralbebex.Mobile.Ui.Dvir.ViewModels;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Dvir.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CarouselRepairDefectRecordView
    {
        /// <summary>
        /// Casts the base XViewModel; throws InvalidCastException if it holds another type.
        /// </summary>
        public CarouselRepairDefectRecordViewModel ViewModel => (CarouselRepairDefectRecordViewModel)XViewModel;

        public CarouselRepairDefectRecordView(CarouselRepairDefectRecordViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();

            // Runs after InitializeComponent, so it overrides any Title set in XAML.
            Title = Localization.GetString("PageTitle_DefectRecord");
        }
    }
}
