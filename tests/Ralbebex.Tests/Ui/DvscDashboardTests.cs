using System.Linq;
using System.Threading.Tasks;
using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.Ui.Dvir.ViewModels;
using Ralbebex.Mobile.Ui.Dvir.Views;
using Unity;
using Xunit;

namespace Ralbebex.Tests.Ui
{
    [Collection("Resolver")]
    public class DvscDashboardTests
    {
        /// <summary>
        /// On a device that is not activated the safety-check dashboard offers activation and no
        /// inspection.
        /// </summary>
        [Fact]
        public async Task ANewDeviceIsOfferedActivationAndNoInspection()
        {
            var viewModel = UiTestContainer.Create().Resolve<DVSCDashboardViewModel>();

            await viewModel.UpdateItems();

            var items = viewModel.Items.Select(i => i.TextResourceId).ToList();
            Assert.Contains("Dashboard_Activate", items);
            Assert.DoesNotContain("Dashboard_SafetyCheck", items);
        }

        /// <summary>
        /// The inspection pages open from their XAML as DvscUiService pushes them.
        /// </summary>
        [Fact]
        public async Task AssetSelectionAddAssetAndSignaturePagesOpen()
        {
            var ui = UiTestContainer.Create().Resolve<IDvscUiService>();

            await ui.NavigateToAssetSelectionView();
            Assert.IsType<SelectAssetView>(UiTestContainer.Pages.CurrentPage);
            await ui.NavigateToAddAssetView();
            Assert.IsType<AddAssetView>(UiTestContainer.Pages.CurrentPage);
            await ui.NavigateToSignatureView();
            Assert.IsType<SignatureView>(UiTestContainer.Pages.CurrentPage);
        }
    }
}
