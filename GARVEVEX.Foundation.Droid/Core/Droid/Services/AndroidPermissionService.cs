using System;
using System.Linq;
using Android.App;
using Android.Content.PM;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Permission = Plugin.Permissions.Abstractions.Permission;

namespace GARVEVEX.Foundation.Core.Droid.Services
{
    /// <summary>
    /// Checks the app's runtime permissions (the ones the app requires) against what the system
    /// has granted it.
    /// </summary>
    public class AndroidPermissionService : IPermissionService
    {
        private readonly Permission[] required;

        public AndroidPermissionService(Permission[] required)
        {
            this.required = required ?? new Permission[0];
        }

        public bool HasStoragePermission => IsGranted(Permission.Storage);

        /// <summary>
        /// With every required permission granted, the file logger starts and onGranted runs.
        /// </summary>
        public bool HasRequiredPermissions(Action onGranted)
        {
            if (!required.All(IsGranted))
                return false;
            Resolver.Resolve<ILoggerService>()?.CreateLogger();
            onGranted?.Invoke();
            return true;
        }

        private static bool IsGranted(Permission permission)
        {
            var context = Application.Context;
            return ManifestNames(permission).All(name => context.PackageManager.CheckPermission(name, context.PackageName) == Android.Content.PM.Permission.Granted);
        }

        private static string[] ManifestNames(Permission permission)
        {
            switch (permission)
            {
                case Permission.Camera:
                    return new[] { "android.permission.CAMERA" };
                case Permission.Location:
                    return new[] { "android.permission.ACCESS_FINE_LOCATION" };
                case Permission.Phone:
                    return new[] { "android.permission.READ_PHONE_STATE" };
                case Permission.Storage:
                    return new[] { "android.permission.READ_EXTERNAL_STORAGE", "android.permission.WRITE_EXTERNAL_STORAGE" };
                default:
                    return new string[0];
            }
        }
    }
}
