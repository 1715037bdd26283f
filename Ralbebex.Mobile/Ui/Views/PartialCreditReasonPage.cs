/*
 * A reason selection page for partial credits, with its own view model type and heading, created
 * through the Unity container.
 */
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views
{
    public class PartialCreditReasonPage : ReasonSelectPage
    {
        public new PartialCreditReasonViewModel ViewModel => (PartialCreditReasonViewModel)XViewModel;

        public PartialCreditReasonPage(PartialCreditReasonViewModel viewModel) : base(viewModel)
        {
            Title = Localization.GetString("PartialCreditReasonPage_Heading");
        }

        public static new PartialCreditReasonPage Resolve(IUnityContainer container, PartialCreditReasonViewModel pcrViewModel)
        {
            // The override name "viewModel" must match the constructor's parameter name, or Unity
            // will not inject the given view model.
            return container.Resolve<PartialCreditReasonPage>(new ParameterOverride("viewModel", pcrViewModel));
        }
    }
}
