using System.Collections.Generic;
using System.Threading.Tasks;
using Ralbebex.Mobile.FieldData.Constants;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.SummaryForms.Interfaces;
using Ralbebex.Mobile.SummaryForms.Xml;
using Ralbebex.Mobile.Ui.SummaryForms.Views;
using Unity;
using Xamarin.Forms;
using Xunit;

namespace Ralbebex.Tests.Ui
{
    [Collection("Resolver")]
    public class SummaryFormChainTests
    {
        /// <summary>
        /// The summary forms of an action show one after the other in name order; the last one's
        /// submit hands on to the field-data forms, which with none stored submit the job. Back on
        /// the first form leaves the flow.
        /// </summary>
        [Fact]
        public async Task SummaryFormsShowInNameOrderThenHandOnToTheFieldDataForms()
        {
            var container = UiTestContainer.Create();
            var navigationPage = UiTestContainer.Pages;
            var sqlService = container.Resolve<ISummaryFormsSqlService>();
            foreach (var name in new[] { "Second", "First" })
            {
                sqlService.SaveSummaryForm(new SummaryFormXml
                {
                    Name = name, MaxColumns = 1, Level = (int)RouteLevel.Route, Action = FormActions.Arrive,
                    StopTypeText = "99", Elements = new List<SummaryFormElement>()
                });
            }

            var submitted = 0;
            var shown = await container.Resolve<ISummaryFormsUiService>().ShowSummaryForms(
                FormActions.Arrive, RouteLevel.Route, StopTypes.NONE, null, "route-1", () => submitted++, null);

            Assert.True(shown);
            var first = Assert.IsType<SFFormView>(navigationPage.CurrentPage);
            Assert.Equal("First", first.Title);
            first.ViewModel.SubmitAction();
            var second = Assert.IsType<SFFormView>(navigationPage.CurrentPage);
            Assert.Equal("Second", second.Title);
            Assert.Equal(0, submitted);
            second.ViewModel.SubmitAction();
            await Task.Delay(100);
            Assert.Equal(1, submitted);
        }

        [Fact]
        public async Task WithoutSummaryFormsTheFieldDataFormsComeAtOnce()
        {
            var container = UiTestContainer.Create();
            var submitted = 0;

            var shown = await container.Resolve<ISummaryFormsUiService>().ShowSummaryForms(
                FormActions.Complete, RouteLevel.Route, StopTypes.NONE, null, "route-1", () => submitted++, null);

            Assert.False(shown);
            Assert.Equal(1, submitted);
        }
    }
}
