/*
 * Defines form instance kinds with many alias names over the four values 0 to 3. Aliases compare
 * equal, so ToString may return any alias for a value.
 */
namespace Ralbebex.Mobile.FieldData.Entities
{
	public enum FDFormInstanceType {
		NONE = 0,
		Unknown = NONE,
		Undefined = NONE,
		FDForm = 1,
		Finished = FDForm,
		FdForm = FDForm,
		MandatoryForm = FDForm,
		Completed = FDForm,
		Review = FDForm,
		Incomplete = FDForm,
		DRIVER = FDForm,
		Delivery = FDForm,
		FormData = FDForm,
		FormSet = FDForm,
		Control = FDForm,
		Stop = FDForm,
		Form = FDForm,
		MForm = 2,
		OptionalForm = 3,
		Submitted = OptionalForm,
		Optional = OptionalForm,
		User = OptionalForm,
	}
}
