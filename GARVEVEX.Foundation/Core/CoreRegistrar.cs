using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Services;
using GARVEVEX.Foundation.Core.Services.Logging;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;

namespace GARVEVEX.Foundation.Core
{
    /// <summary>
    /// Registers the portable core services. Platform services (IFileService, IPlatformService,
    /// IPermissionService, ...) are registered by the platform.
    /// </summary>
    public static class CoreRegistrar
    {
        /// <summary>
        /// Set by the app; Foundation cannot know how the app was built.
        /// </summary>
        public static bool IsDebugBuild { get; set; }

        public static void RegisterServices(ILocalizationDictionary[] dictionaries)
        {
            Resolver.RegisterSingleton<ILoggerService>(new LoggerService());
            Resolver.RegisterSingleton<ILocalizationService>(new LocalizationService(dictionaries));
            Resolver.RegisterSingleton<IEventUtil, EventUtil>();
            Resolver.RegisterSingleton<IEventBrokerService, EventBrokerService>();
        }
    }
}
