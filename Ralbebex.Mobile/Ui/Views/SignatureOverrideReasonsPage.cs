/*
 * Reason selection page whose button bar adds a Photos button, only when the configured
 * MaxImagesPerStop is above zero. The button opens the photo view for the current stop's items.
 */
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.UiControls.CSharpControls;

namespace Ralbebex.Mobile.Ui.Views
{
    internal class SignatureOverrideReasonsPage : ReasonSelectPage
    {
        public SignatureOverrideReasonViewModel ViewModel
        {
            get
            {
                // The page must have been given a SignatureOverrideReasonViewModel, or this cast
                // throws.
                return (SignatureOverrideReasonViewModel)XViewModel;
            }
        }

        public SignatureOverrideReasonsPage(ReasonSelectViewModel reasonSelectViewModel)
            : base(reasonSelectViewModel)
        {

        }
        
        protected override PageButtonBar BuildButtonBar()
        {
            PageButtonBar pageButtonBar = base.BuildButtonBar();

            if (Config.MaxImagesPerStop > 0)
            {
                pageButtonBar.AddButton("PageButtonBar_Photos", "Photos_PageTitle", "FD_Camera.png", () => PhotosView.Launch(Container, ViewModel.Stop.Items));
            }

            return pageButtonBar;
        }
    }
}
