/*
 * Replaces the NavigationPage renderer on Android and turns off animation for push, pop and
 * pop-to-root when the device model contains SystemInfo.DEVICE_ZEBRA_TC75. Both strings are
 * upper-cased first, so the match ignores case. On other devices the caller's animated flag is
 * passed through unchanged.
 */
using System.Threading.Tasks;

using Xamarin.Forms.Platform.Android;

using Android.Content;

using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.Android.Ui.Renderers;

// PAGE TRANSITION ANIMATIONS ARE DISABLED ON ZEBRA TC75 DEVICES.
[assembly:Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.NavigationPage), typeof(CustomNavigationRenderer))]
namespace Ralbebex.Mobile.Android.Ui.Renderers
{
	class CustomNavigationRenderer : NavigationRenderer
    {
		/// <summary>
		/// Computed once, in the Context constructor, which is the only constructor here.
		/// </summary>
		bool disableAnimation = false;

		public CustomNavigationRenderer(Context context) : base(context) {
			// Contains means that any model name with the constant's text anywhere in it also
			// matches.
			disableAnimation = Resolver.Resolve<ISystemInfo>().DeviceModel.ToUpper().Contains(SystemInfo.DEVICE_ZEBRA_TC75.ToUpper());
		}

		bool VerifyAnimation(bool animated)
        {
			// Returns false on matching devices whatever the caller asked for; otherwise the
			// caller's flag is returned.
			if (disableAnimation) {
				return false;
			}
			return animated;
		}

		protected override Task<bool> OnPopToRootAsync(Xamarin.Forms.Page page, bool animated) {
			return base.OnPopToRootAsync(page, VerifyAnimation(animated));
		}

		protected override Task<bool> OnPopViewAsync(Xamarin.Forms.Page page, bool animated) {
			return base.OnPopViewAsync(page, VerifyAnimation(animated));
		}

		protected override Task<bool> OnPushAsync(Xamarin.Forms.Page view, bool animated) {
			return base.OnPushAsync(view, VerifyAnimation(animated));
		}
	}
}
