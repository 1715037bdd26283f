using System.Collections.Generic;
using Ralbebex.Mobile.FieldData.Constants;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.SummaryForms.Interfaces;
using Ralbebex.Mobile.SummaryForms.Xml;
using Ralbebex.Tests.Core;
using Unity;
using Xunit;

namespace Ralbebex.Tests.Ui
{
    [Collection("Resolver")]
    public class VersionCheckTests
    {
        /// <summary>
        /// The container's start keeps the local data while the installed version stays the same
        /// and wipes it once an update changes the version. (The app keeps one database
        /// connection, so the tests share it; this one uses forms of its own action.)
        /// </summary>
        [Fact]
        public void AnUpdatedVersionWipesTheLocalDataAtTheNextStart()
        {
            var folder = CoreTestContainer.NewFolder();
            UiTestContainer.Create(folder).Resolve<ISummaryFormsSqlService>().SaveSummaryForm(new SummaryFormXml
            {
                Name = "Kept", MaxColumns = 1, Level = (int)RouteLevel.Route, Action = FormActions.Depart,
                StopTypeText = "99", Elements = new List<SummaryFormElement>()
            });

            Assert.Single(Forms(UiTestContainer.Create(folder)));
            Assert.Empty(Forms(UiTestContainer.Create(folder, "1.1.0")));
        }

        static List<Ralbebex.Mobile.SummaryForms.Entities.ISummaryForm> Forms(IUnityContainer container)
            => container.Resolve<ISummaryFormsSqlService>().GetSummaryForms(FormActions.Depart, RouteLevel.Route, StopTypes.NONE, "route-1");
    }
}
