/*
 * Reports whether a SmartFleet app is installed by asking the package manager about each of two
 * package names in turn, and maps the answer to Installed or Uninstalled.
 */
using Android.App;
using Android.Content.PM;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using System;
using System.Collections.Generic;
using Ralbebex.Mobile.Core.Interfaces;

namespace Ralbebex.Mobile.Android.Ui.Services
{
    /// <inheritdoc/>
    public class AndroidSmartFleetService : ISmartFleetService
    {
        private readonly List<string> SMARTFLEET_CLASS_NAMES = null;

        public AndroidSmartFleetService()
        {
            var classNames = new List<string>();
            // The search stops at the first name found, so order only affects how many lookups
            // run.
            classNames.Add("com.ralbebex.smartfleet");
            classNames.Add("com.calneno.smartfleet");

            SMARTFLEET_CLASS_NAMES = classNames;
        }

        /// <inheritdoc/>
        public SmartFleetServiceStatus GetStatus()
        {
            if (!IsSmartFleetInstalled())
            {
                return (SmartFleetServiceStatus.Uninstalled);
            }

            return (SmartFleetServiceStatus.Installed);
        }

        protected bool IsSmartFleetInstalled()
        {
            var packageManager = Application.Context.PackageManager;

            var found = false;

            foreach (var className in SMARTFLEET_CLASS_NAMES)
            {
                try
                {
                    // GetPackageInfo throws NameNotFoundException for a missing package, which is
                    // swallowed so the next name is tried. Any other exception is logged, and the
                    // search also moves on.
                    found = packageManager.GetPackageInfo(className, PackageInfoFlags.MatchAll) != null;
                    if (found)
                        break;
                }
                catch (PackageManager.NameNotFoundException)
                {
                /* intentionally empty */
                }
                catch (Exception ex)
                {
                    Logger?.Error(ex, "IsSmartFleetInstalled exception");
                }
            }

            return (found);
        }

        /// <summary>
        /// Resolved again on each access; the null-conditional call at the use site tolerates a
        /// null result.
        /// </summary>
        private ILoggerService Logger => Resolver.Resolve<ILoggerService>();
    }

}
