/*
 * Defines the contract for an alternate login service: login state flags, read-only failure alert
 * texts, and async login and logout calls that each return a success flag with an error
 * description.
 */
using System.Threading.Tasks;

namespace Ralbebex.Mobile.Communication.Interfaces
{
	public interface IAlternateLoginService
	{
		bool IsLoggedIn { get; set; }
		bool IsLoginEnabled { get; }
		bool IsRouteInServiceForFoodOfflineLogin { get; set; }
		string LoginFailedAlert { get; }
		string LogoutFailedAlert { get; }
		/// <summary>
		/// Returns a success flag and a message.
		/// </summary>
		Task<(bool IsSuccessful, string ErrorDescription)> Login(string driverId, bool loginFromOutside = false, bool onlyAlternateLogin = false);
		/// <summary>
		/// Logout returns the same result shape as Login, so callers can handle both outcomes
		/// alike.
		/// </summary>
		Task<(bool IsSuccessful, string ErrorDescription)> Logout(bool logoutFromOutside = false);
	}
}
