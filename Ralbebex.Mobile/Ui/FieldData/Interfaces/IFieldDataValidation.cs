/*
 * Declares a check that reports whether one form field passes validation.
 */
namespace Ralbebex.Mobile.Ui.FieldData.Interfaces
{
    using Mobile.Ui.FieldData.ViewModels;

    public interface IFieldDataValidation 
    {
        bool IsValid(FormFieldViewModel item);
    }
}
