/*
 * Code-behind page that takes its view model through the base constructor, exposes it with a typed
 * property, builds the XAML layout and sets a localized title.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Ralbebex.Mobile.Ui.Dvir.ViewModels;

namespace Ralbebex.Mobile.Ui.Dvir.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CarouselPreviousDefectRecordView : DvscViewBase
    {
        /// <summary>
        /// The explicit cast throws if the base view model holds another type.
        /// </summary>
        public CarouselPreviousDefectRecordViewModel ViewModel { get { return (CarouselPreviousDefectRecordViewModel)XViewModel; } }

        public CarouselPreviousDefectRecordView(CarouselPreviousDefectRecordViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
            Title = Localization.GetString("PageTitle_DefectRecord", false);
        }
    }
}
