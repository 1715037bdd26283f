using System;

namespace GARVEVEX.Foundation.Core.Interfaces
{
    public interface IPermissionService
    {
        bool HasStoragePermission { get; }

        /// <summary>
        /// True when the app holds the permissions it needs; onGranted then runs.
        /// </summary>
        bool HasRequiredPermissions(Action onGranted);
    }
}
