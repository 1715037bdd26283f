/*
 * Confirmation page kinds, with Unknown set explicitly to 0 and so the default.
 */
namespace Ralbebex.Mobile.Ui.Enums
{
	public enum SafeConfirmationPageType
	{
		Unknown = 0,
		ExistenceReminder = 1,
		Reactivate = 2,
		NewDriver = 3
	}
}
