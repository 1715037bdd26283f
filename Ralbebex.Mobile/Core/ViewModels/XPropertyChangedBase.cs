/*
 * Base for view models that exposes the current Xamarin.Forms application and the logger,
 * localization and configuration services, each resolved once when an instance is created.
 */
namespace Ralbebex.Mobile.Core.ViewModels
{
	using GARVEVEX.Foundation.Core.Interfaces;
	using GARVEVEX.Foundation.Core.Models;
	using GARVEVEX.Foundation.Core.UnityExt;
	using Xamarin.Forms;
	using Interfaces;

	public class XPropertyChangedBase : PropertyChangedBase
	{
		protected static Application App => Application.Current;
		protected ILoggerService Logger { get; } = Resolver.Resolve<ILoggerService>();
		protected ILocalizationService Localization { get; } = Resolver.Resolve<ILocalizationService>();
		protected IConfiguration Config { get; } = Resolver.Resolve<IConfiguration>();
	}
}
