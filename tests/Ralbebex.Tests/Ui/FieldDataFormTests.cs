using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.FieldData.Constants;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Persistence.FieldData.Entities;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using Ralbebex.Mobile.Ui.FieldData.Views;
using Ralbebex.Tests.Communication;
using Unity;
using Xamarin.Forms;
using Xunit;

namespace Ralbebex.Tests.Ui
{
    [Collection("Resolver")]
    public class FieldDataFormTests
    {
        /// <summary>
        /// A stored form of the action opens as a page; its submit holds while the required field
        /// is empty and goes on to the job once the driver has typed a value.
        /// </summary>
        [Fact]
        public async Task AFormOfTheActionOpensAndSubmitsOnceItsRequiredFieldIsFilled()
        {
            var container = UiTestContainer.Create();
            var field = new FieldDataField
            {
                Id = "seal-field", FieldId = "seal-field", ParentId = "seal-form", Name = "Seal number", Type = "TEXT", RequiredValue = "true",
                FieldValues = new List<IFieldDataValue>(), FieldSettings = new List<IFieldDataValue>(),
                FollowUpFields = new List<IFollowUpField>(), LinkIdValues = new List<string>()
            };
            container.Resolve<IFieldDataSqlService>().SaveFieldDataForm(new FieldDataForm
            {
                Id = "seal-form", FormId = "seal-form", Name = "Seal", Action = FormActions.Leave, Level = RouteLevel.Route,
                StopType = StopTypes.NONE, Fields = new List<IFieldDataField> { field }
            });
            var submitted = 0;

            await container.Resolve<IFieldDataUiService>().ShowFieldDataForms(
                FormActions.Leave, RouteLevel.Route, StopTypes.NONE, null, "route-1", () => submitted++, null);

            var page = Assert.IsType<FieldDataFormView>(UiTestContainer.Pages.CurrentPage);
            var submit = Descendants(page).OfType<Button>().Single(b => b.AutomationId == "FieldDataForm_Submit");
            submit.Command.Execute(null);
            await Task.Delay(100);
            Assert.Equal(0, submitted);

            // What the field's entry writes through its binding.
            ((FieldDataFormViewModel)page.XViewModel).Fields[0].Values[0].Value = "S-1";
            submit.Command.Execute(null);
            await Task.Delay(100);
            Assert.Equal(1, submitted);
        }

        /// <summary>
        /// A mobile form fetched for one item still shows that item's value after the same form
        /// has been fetched for another item.
        /// </summary>
        [Fact]
        public void AMobileFormKeepsItsOwnersValueWhenFetchedForAnotherOwner()
        {
            var container = UiTestContainer.Create();
            var service = container.Resolve<IFieldDataSqlService>();
            service.SaveFieldDataForm(new FieldDataForm
            {
                Id = "temp-form", FormId = "temp-form", Name = "Temperature", Action = FormActions.Leave, Level = RouteLevel.Item, PurposeId = "P1", IsMFForm = true,
                Fields = new List<IFieldDataField> { new FieldDataField { Id = "temp-field", FieldId = "temp-field", ParentId = "temp-form", Name = "Temperature", Type = "TEXT" } }
            });
            service.SaveFieldDataValue(new FieldDataValue { Id = "temp-1", ParentId = "temp-field", OwnerId = "item-1", Value = "4" });
            service.SaveFieldDataValue(new FieldDataValue { Id = "temp-2", ParentId = "temp-field", OwnerId = "item-2", Value = "7" });

            var first = service.GetFieldDataForms(FormActions.Leave, RouteLevel.Item, "item-1", "P1");
            service.GetFieldDataForms(FormActions.Leave, RouteLevel.Item, "item-2", "P1");

            Assert.Equal("4", first.Single().Fields.Single().FieldValues.Single().Value);
        }

        /// <summary>
        /// In the 2020 mode an item's scan list opens with its saved values split by the item's
        /// verify list, the added one under Add; the submit's correction leaves each value once.
        /// </summary>
        [Fact]
        public async Task InTheTwentyTwentyModeAnItemsScanListKeepsAddedValuesApartAndOnceAfterTheSubmit()
        {
            var container = UiTestContainer.Create();
            container.Resolve<IConfiguration>().ApplicationInfo.ApplicationMode = Mobile.Core.Enums.ApplicationMode.T2020;
            container.Resolve<ISystemInfo>().OSSdkInt = 28;
            var service = container.Resolve<IFieldDataSqlService>();
            service.SaveFieldDataForm(new FieldDataForm
            {
                Id = "case-form", FormId = "case-form", Name = "Cases", Action = FormActions.Leave, Level = RouteLevel.Item, StopType = StopTypes.NONE, IsMFForm = true, ConditionExpression = "=@Id = 'item-1'",
                Fields = new List<IFieldDataField> { new FieldDataField { Id = "cases", FieldId = "cases", ParentId = "case-form", Name = "Cases", Type = "SCAN", AllowAddOnVerify = true } }
            });
            // A verified off, C added by the driver; B still to verify.
            service.SaveFieldDataValue(new FieldDataValue { Id = "case-a", ParentId = "cases", OwnerId = "item-1", Value = "A;1" });
            service.SaveFieldDataValue(new FieldDataValue { Id = "case-c", ParentId = "cases", OwnerId = "item-1", Value = "C;1" });
            var item = new Item { Id = "item-1", ParentJob = new Job(), Extensions = new Extensions { ExtensionItems = new List<Extension> { new Extension { ExtensionName = "2020.VERIFY.cases", Value = "A;1;B;1" } } } };
            var submitted = 0;

            await container.Resolve<IFieldDataUiService>().ShowFieldDataForms(
                FormActions.Leave, RouteLevel.Item, StopTypes.NONE, item, "item-1", () => submitted++, null);

            var page = Assert.IsType<FieldDataFormView>(UiTestContainer.Pages.CurrentPage);
            var lists = Descendants(page).OfType<ListView>().Select(l => ((IEnumerable<IEnumerable<FieldDataValueViewModel>>)l.ItemsSource).Single()).ToList();
            Assert.Equal(new[] { "A;1" }, lists[0].Select(v => v.Value));
            Assert.Equal(new[] { "C;1" }, lists[1].Select(v => v.Value));

            Descendants(page).OfType<Button>().Single(b => b.AutomationId == "FieldDataForm_Submit").Command.Execute(null);
            Assert.True(await Wait.Until(() => submitted == 1));
            Assert.Equal(new[] { "B;1" }, lists[0].Select(v => v.Value));
            Assert.Equal(new[] { "C;1" }, lists[1].Select(v => v.Value));
        }

        /// <summary>
        /// A follow-up for every answer, stored without a trigger or PId, is not found again for
        /// the value; the typed value is kept and the field passes.
        /// </summary>
        [Fact]
        public void AValueIsTypedWhenItsFollowUpIsNotFoundAgain()
        {
            var container = UiTestContainer.Create();
            var field = new FieldDataField
            {
                Id = "tote-field", FieldId = "tote-field", ParentId = "tote-form", Name = "Tote", Type = "TEXT",
                FieldValues = new List<IFieldDataValue>(), FieldSettings = new List<IFieldDataValue>(), LinkIdValues = new List<string>(),
                FollowUpFields = new List<IFollowUpField> { new FollowUpField { Id = "tote-fup", ParentId = "tote-field", Fields = new List<IFieldDataField>() } }
            };
            var form = new FieldDataForm
            {
                Id = "tote-form", FormId = "tote-form", Name = "Totes", Action = FormActions.Arrive, Level = RouteLevel.Route,
                StopType = StopTypes.NONE, Fields = new List<IFieldDataField> { field }
            };
            container.Resolve<IFieldDataSqlService>().SaveFieldDataForm(form);
            var formViewModel = FieldDataValidationTests.FormOf(container, field, form, ownerId: "route-1");

            var tote = formViewModel.Fields[0];
            tote.Values[0].Value = "T-1";

            Assert.Equal("T-1", tote.Values[0].Value);
            Assert.True(tote.Validate(true));
        }

        /// <summary>
        /// In 2020 mode a combo takes its choices from the item's popup extension, whose list may
        /// end with a separator.
        /// </summary>
        [Fact]
        public void AComboTakesItsChoicesFromTheItemsPopupExtension()
        {
            var container = UiTestContainer.Create();
            container.Resolve<IConfiguration>().ApplicationInfo.ApplicationMode = Mobile.Core.Enums.ApplicationMode.T2020;
            var item = new Item { Id = "item-1", Extensions = new Extensions { ExtensionItems = new List<Extension> { new Extension { ExtensionName = "2020.POPUP.cond-field", Value = "Good:G;Damaged:D;" } } } };

            var formViewModel = FieldDataValidationTests.FormOf(container, new FieldDataField { Id = "cond-field", FieldId = "cond-field", Name = "Condition", Type = "COMBO" }, owner: item, ownerId: item.Id);

            Assert.Equal(new[] { "Good", "Damaged" }, formViewModel.Fields[0].Settings.Select(s => s.Data.Label).Where(l => l != "<none>"));
        }

        static IEnumerable<Element> Descendants(Element element)
            => ((IElementController)element).LogicalChildren.SelectMany(c => new[] { c }.Concat(Descendants(c)));
    }
}
