/*
 * Reports whether the device has a mobile or WiFi connection and keeps a localized status message
 * to match.
 */
using Ralbebex.Mobile.Communication.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Ui.Dvir.Helpers
{
	public class NetworkUtil
	{
		private string networkStatusMessage = string.Empty;

		/// <summary>
		/// Each read re-checks the connection first, so the message is refreshed before it is
		/// returned.
		/// </summary>
		public string NetworkStatusMessage
		{
			get
			{
				ConnectionStatus();
				return networkStatusMessage;
			}
			set
			{
				networkStatusMessage = value;
			}
		}

		/// <summary>
		/// Services are resolved on every call. WiFi is checked after mobile, so its message wins
		/// when both are active.
		/// </summary>
		public bool ConnectionStatus()
		{
			var localisationService = Resolver.Resolve<ILocalizationService>();
			var networkService = Resolver.Resolve<INetworkService>();

			var isConnection = false;
			string str = "Network_NoConnection";

			if (networkService.IsMobile)
			{
				isConnection = true;
				str = "Network_ConnectedToCarrierNetwork";
			}

			if (networkService.IsWifi)
			{
				isConnection = true;
				str = "Network_ConnectedToWiFi";
			}

			// Writes through the setter, not the getter, so updating the message does not re-enter
			// this method.
			NetworkStatusMessage = localisationService.GetString(str, false);

			return isConnection;
		}
	}
}
