using System;
using GARVEVEX.Foundation.Core.UnityExt;

namespace GARVEVEX.Foundation.Core.Interfaces
{
    /// <summary>
    /// For platforms that ask for no permissions at run time: everything is granted, so the file
    /// logger is started at the first check.
    /// </summary>
    public class DefaultPermissionService : IPermissionService
    {
        public bool HasStoragePermission => true;

        public bool HasRequiredPermissions(Action onGranted)
        {
            Resolver.Resolve<ILoggerService>()?.CreateLogger();
            onGranted?.Invoke();
            return true;
        }
    }
}
