using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.UnityExt.EventBrokerExtension;
using Ralbebex.Mobile.Dvir.Events;
using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.Ui.Dvir.ViewModels;
using Ralbebex.Mobile.Ui.Dvir.Views;
using Unity;
using Xunit;

namespace Ralbebex.Tests.Ui
{
    [Collection("Resolver")]
    public class DvirPageTests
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

        /// <summary>
        /// On the asset capture page a fetch error leaves the page open; once the asset's form
        /// and life cycle are in, the page closes back to the asset selection.
        /// </summary>
        [Fact]
        public async Task TheAssetCapturePageClosesOnceTheAssetIsFetched()
        {
            var container = UiTestContainer.Create();
            var ui = container.Resolve<IDvscUiService>();
            await ui.NavigateToAssetSelectionView();
            await ui.NavigateToAddAssetView();
            var page = Assert.IsType<AddAssetView>(UiTestContainer.Pages.CurrentPage);
            page.ViewModel.IsCurrentPage = true; // as the page's appearing sets it
            page.ViewModel.AssetKey = "T-1";
            var broker = container.Configure<SimpleEventBrokerExtension>().Broker;

            broker.Fire("InspectionFormReceived", null, new InspectionFormRecievedArgs { AssetErrorDescription = "Common_AssetError" });
            Assert.IsType<AddAssetView>(UiTestContainer.Pages.CurrentPage);

            broker.Fire("AssetLifeCycleReceivedEvent", null, new LastInspectionFormRecievedArgs());
            await Task.Delay(100);
            Assert.IsType<SelectAssetView>(UiTestContainer.Pages.CurrentPage);
        }
    }
}
