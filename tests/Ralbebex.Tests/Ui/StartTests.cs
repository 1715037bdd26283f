using System.Threading.Tasks;
using Ralbebex.Mobile.Ui.App.Container;
using Ralbebex.Mobile.Ui.Views;
using Unity;
using Xamarin.Forms;
using Xunit;

namespace Ralbebex.Tests.Ui
{
    [Collection("Resolver")]
    public class StartTests
    {
        /// <summary>
        /// The app the container registers starts on the main menu and then reports that it has
        /// started.
        /// </summary>
        [Fact]
        public async Task TheAppStartsOnTheMainMenu()
        {
            var app = UiTestContainer.Create().Resolve<XamarinApplication<DashboardView>>();
            var started = new TaskCompletionSource<bool>();
            app.OnAppStarted += (s, e) => started.TrySetResult(true);

            app.SendStart();

            var navigation = Assert.IsType<NavigationPage>(app.MainPage);
            Assert.IsType<DashboardView>(navigation.CurrentPage);
            Assert.True(await Task.WhenAny(started.Task, Task.Delay(5000)) == started.Task);
        }
    }
}
