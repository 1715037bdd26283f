/*
 * Builds the previous defect record page from its compiled XAML, passes the view model to the base
 * view, and sets a localized page title.
 */
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Ralbebex.Mobile.Ui.Dvir.ViewModels;
using Ralbebex.Mobile.Ui.Core.Views;

namespace Ralbebex.Mobile.Ui.Dvir.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PreviousDefectRecordView : DvscViewBase
	{
        /// <summary>
        /// The cast throws InvalidCastException if the base holds another view model type.
        /// </summary>
        public PreviousDefectRecordViewModel ViewModel => (PreviousDefectRecordViewModel)XViewModel;

        public PreviousDefectRecordView (PreviousDefectRecordViewModel viewModel) : base(viewModel)
		{
			InitializeComponent ();

            Title = Localization.GetString("PageTitle_PreviousDefectRecord", false);
		}
	}
}
