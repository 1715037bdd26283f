using System.Collections.Generic;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.Persistence.FieldData.Entities;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Ui.FieldData.ViewModels;
using Unity;
using Unity.Resolution;
using Xunit;

namespace Ralbebex.Tests.Ui
{
    /// <summary>
    /// Each field type is checked by the validator the container registers under its name, as a
    /// form's submit does (FormFieldViewModel.Validate).
    /// </summary>
    [Collection("Resolver")]
    public class FieldDataValidationTests
    {
        [Theory]
        [InlineData("TEXT", "", true, null, null, null, false)]          // required and empty
        [InlineData("TEXT", "ab", false, 3, null, null, false)]          // shorter than MinSize
        [InlineData("TEXT", "abc", false, 3, null, null, true)]
        [InlineData("MEMO", "abcdef", false, null, 5, null, false)]      // longer than MaxSize
        [InlineData("SCAN", "123", false, 4, null, null, false)]         // code shorter than MinSize
        [InlineData("NUMERIC", "1.5", false, null, null, null, false)]   // not a whole number
        [InlineData("NUMERIC", "11", false, null, null, 10, false)]      // above MaxVal
        [InlineData("NUMERIC", "7", false, null, null, 10, true)]
        [InlineData("DECIMAL", "12.5", false, null, null, 10, false)]    // above MaxVal
        [InlineData("DECIMAL", "abc", false, null, null, null, false)]   // not a number
        [InlineData("DECIMAL", "9.5", false, null, null, 10, true)]
        [InlineData("YESNO", "False", true, null, null, null, false)]    // required answer is yes
        [InlineData("YESNO", "True", true, null, null, null, true)]
        public void FieldIsCheckedByTheValidatorOfItsType(string type, string value, bool required, int? minSize, int? maxSize, int? maxVal, bool valid)
        {
            var container = UiTestContainer.Create();
            var formViewModel = FormOf(container, new FieldDataField
            {
                Id = "field-1", FieldId = "field-1", Name = "Field", Type = type,
                RequiredValue = required ? "true" : null, MinSize = minSize, MaxSize = maxSize, MaxVal = maxVal
            });

            var fieldViewModel = formViewModel.Fields[0];
            fieldViewModel.Values[0].Value = value;

            Assert.Equal(valid, fieldViewModel.Validate(true));
            // A required field shows its required message even when valid.
            if (!valid)
                Assert.NotEmpty(fieldViewModel.ValidationMessage);
        }

        /// <summary>
        /// A stored value without text, beside one with text, on a field whose follow-up opens on
        /// one answer is checked like any other and passes.
        /// </summary>
        [Fact]
        public void AValueWithoutTextBesideAFollowUpForOneAnswerIsValid()
        {
            var container = UiTestContainer.Create();
            var formViewModel = FormOf(container, new FieldDataField
            {
                Id = "field-1", FieldId = "field-1", Name = "Field", Type = "TEXT", Repeatable = true,
                FieldValues = new List<IFieldDataValue> { new FieldDataValue { Id = "v-1", ParentId = "field-1", Value = "Yes" }, new FieldDataValue { Id = "v-2", ParentId = "field-1" } },
                FollowUpFields = new List<IFollowUpField> { new FollowUpField { Id = "fup-1", ParentId = "field-1", OnSelect = "Yes", Fields = new List<IFieldDataField>() } }
            });

            Assert.True(formViewModel.Fields[0].Validate(true));
        }

        /// <summary>The view model of a form of the one field, for its owner; the field's lists not given are empty.</summary>
        internal static FieldDataFormViewModel FormOf(IUnityContainer container, FieldDataField field, FieldDataForm form = null, object owner = null, string ownerId = "stop-1")
        {
            field.FieldValues ??= new List<IFieldDataValue>();
            field.FieldSettings ??= new List<IFieldDataValue>();
            field.FollowUpFields ??= new List<IFollowUpField>();
            field.LinkIdValues ??= new List<string>();
            form ??= new FieldDataForm { Id = "form-1", Name = "Form", Fields = new List<IFieldDataField> { field } };
            return container.Resolve<FieldDataFormViewModel>(
                new ParameterOverride("dbForm", form), new ParameterOverride("owner", owner),
                new ParameterOverride("ownerId", ownerId), new ParameterOverride("stopType", StopTypes.NONE));
        }
    }
}
