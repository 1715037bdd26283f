/*
 * Shows a contact confirmation screen for a stop, passed as object, together with an action
 * string.
 */
namespace Ralbebex.Mobile.Core.Interfaces
{
	public interface IConfirmNotificationContactsService
	{
		void ShowConfirmationScreen(object stop, string action);
	}
}
