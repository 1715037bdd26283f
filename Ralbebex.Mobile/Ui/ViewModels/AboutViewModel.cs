/*
 * Supplies the About screen's text and a hidden tap counter that turns on developer options.
 */
using System;
using System.Windows.Input;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.Ui.Core;
using GARVEVEX.Foundation.Core.UnityExt;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.ViewModels {
	public class AboutViewModel : XViewModel {
		const int EnableDeveloperOptionsRequiredTapCount = 7;

		public ICommand EnableDeveloperOptionsCommand => new Command(EnableDeveloperOptions);

		public string AppIcon => "AppIcon.png";

		public string AppName => Localization.GetString("Common_AppName");

		public string AppVersion => Localization.GetString("Common_Version") + " " + Resolver.Resolve<IPlatformSpecificService>().MLVersionFull();

		/// <summary>
		/// The text is formatted with the current year each time it is read.
		/// </summary>
		public string Copyright => Localization.Format("Common_Copyright", DateTime.Now.Year);

		public string DeviceId => Resolver.Resolve<IDeviceInfo>().DeviceId;

		int EnableDeveloperOptionsTapCount;

		/// <summary>
		/// Every seventh tap calls EnableDeveloperOptions on the settings service and restarts the
		/// count. Taps add up over the lifetime of this view model with no time limit.
		/// </summary>
		async void EnableDeveloperOptions() {
			EnableDeveloperOptionsTapCount++;
			if (EnableDeveloperOptionsTapCount >= EnableDeveloperOptionsRequiredTapCount) {
				await Resolver.Resolve<ISettingsService>().EnableDeveloperOptions();
				EnableDeveloperOptionsTapCount = 0;
			}
		}
	}
}
