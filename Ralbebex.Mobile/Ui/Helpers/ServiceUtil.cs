/*
 * Gives UI code one place to reach a fixed set of services from a Unity container, resolving each
 * service on first access and keeping it afterwards. Each property getter passes its own backing
 * field by reference to LazyLoad, which fills that field only while it is still null. The
 * container comes either from the static Resolver or from the caller.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Core.Interfaces;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.UiControls.Interfaces;
using Unity;

namespace Ralbebex.Mobile.Ui.Helpers
{
	public class ServiceUtil
	{
		/// <summary>
		/// Source for every service resolved below; only the constructors assign it.
		/// </summary>
		public IUnityContainer Container { get; private set; }
		/// <summary>
		/// Each of these fields starts null and is filled by LazyLoad on the first read of its
		/// property.
		/// </summary>
		private ILoggerService _logger;
		private ILocalizationService _localization;
		private IStyleService _styleService;
		private IFormatService _formatter;
		private IOdometerService _odometerService;
		private IFieldDataUiService _fieldDataService;
		private IRoutingService _routing;
		private IConfiguration _config;
		private IPollService _pollService;
		private IPageNavigation _navigation;
		private IPlatformSpecificService _platformSpecificService;
		private IFieldEncryptionService _decrypter;


		public ILoggerService Logger
		{
			get
			{
				return LazyLoad(ref _logger);
			}
		}

		public ILocalizationService Localization
		{
			get
			{
				return LazyLoad(ref _localization);
			}
		}

		public IStyleService StyleService
		{
			get
			{
				return LazyLoad(ref _styleService);
			}
		}

		public IFormatService Formatter
		{
			get
			{
				return LazyLoad(ref _formatter);
			}
		}

		public IOdometerService OdometerService
		{
			get
			{
				return LazyLoad(ref _odometerService);
			}
		}

		public IFieldDataUiService FieldDataService
		{
			get
			{ 
				return LazyLoad(ref _fieldDataService);
			}
		}

		public IRoutingService Routing
		{
			get
			{
				return LazyLoad(ref _routing);
			}
		}

		public IConfiguration Config
		{
			get
			{
				return LazyLoad(ref _config);
			}
		}

		public IPollService PollService
		{
			get
			{
				return LazyLoad(ref _pollService);
			}
		}

		public IPageNavigation Navigation
		{
			get
			{
				return LazyLoad(ref _navigation);
			}
		}

		public IPlatformSpecificService PlatformSpecificService
		{
			get
			{
				return LazyLoad(ref _platformSpecificService);
			}
		}

		public IFieldEncryptionService Decrypter
		{
			get
			{
				return LazyLoad(ref _decrypter);
			}
		}

		/// <summary>
		/// Takes whatever container the static Resolver returns at construction time.
		/// </summary>
		public ServiceUtil()
		{
			Container = Resolver.Resolve<IUnityContainer>();
		}

		public ServiceUtil(IUnityContainer container)
		{
			Container = container;
		}
		
		/// <summary>
		/// Taking the field by ref lets this one method fill whichever cache field the calling
		/// getter passes in.
		/// </summary>
		protected T LazyLoad<T>(ref T obj) where T : class
		{
			// A null result is not remembered, so a later read tries to resolve the service again.
			if (obj == null)
			{
				obj = Container.ResolveOrNull<T>();
			}

			return obj;
		}
	}
}
