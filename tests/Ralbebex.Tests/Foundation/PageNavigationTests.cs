using System.Threading.Tasks;
using GARVEVEX.Foundation.Ui.Core.Services;
using Xamarin.Forms;
using Xunit;

namespace Ralbebex.Tests.Foundation
{
    [Collection("Resolver")]
    public class PageNavigationTests
    {
        public class ListPage : ContentPage { }
        public class DetailPage : ContentPage { }

        [Fact]
        public async Task PushPopAndReturnToPage()
        {
            FormsTestPlatform.Init();
            var root = new ContentPage();
            var navigation = new PageNavigation(new NavigationPage(root).Navigation);

            await navigation.PushAsync<ListPage>();
            var list = navigation.GetCurrentPage();
            await navigation.PushAsync(new DetailPage());
            await navigation.PushAsync(new DetailPage());
            Assert.True(navigation.IsCurrentPage<DetailPage>());
            Assert.IsType<DetailPage>(navigation.GetPreviousPage());

            Assert.True(navigation.ReturnToPage<ListPage>(false));
            Assert.Equal(new Page[] { root, list }, navigation.NavigationStack);
            Assert.False(navigation.ReturnToPage<DetailPage>(false));

            await navigation.PushAsync(new DetailPage());
            await navigation.PushAsync(new DetailPage());
            await navigation.RemovePagesOfTypeFromStackEnd(typeof(DetailPage));
            Assert.Same(list, navigation.GetCurrentPage());

            await navigation.PopAsync();
            Assert.Same(root, navigation.GetCurrentPage());
            Assert.Null(navigation.FindPage<ListPage>());
        }
    }
}
