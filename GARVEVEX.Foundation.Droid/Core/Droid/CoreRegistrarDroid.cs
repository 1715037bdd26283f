using GARVEVEX.Foundation.Core.Droid.Interfaces;
using GARVEVEX.Foundation.Core.Droid.Services;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Plugin.Permissions.Abstractions;

namespace GARVEVEX.Foundation.Core.Droid
{
    /// <summary>
    /// Registers the Android services of the core: platform, files, the permissions the app
    /// requires, and tones.
    /// </summary>
    public static class CoreRegistrarDroid
    {
        public static void RegisterServices(Permission[] requiredPermissions)
        {
            Resolver.RegisterSingleton<IPlatformService, AndroidPlatformService>();
            Resolver.RegisterSingleton<IFileService, AndroidFileService>();
            Resolver.RegisterSingleton<IPermissionService>(new AndroidPermissionService(requiredPermissions));
            Resolver.RegisterSingleton<IDroidToneService, DroidToneService>();
        }
    }
}
