using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralbebex.Mobile.FieldData.Constants;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Persistence.FieldData.Entities;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using Ralbebex.Mobile.Ui.FieldData.Views;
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

        static IEnumerable<Element> Descendants(Element element)
            => ((IElementController)element).LogicalChildren.SelectMany(c => new[] { c }.Concat(Descendants(c)));
    }
}
