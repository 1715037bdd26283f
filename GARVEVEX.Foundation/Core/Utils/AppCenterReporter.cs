using System.Collections.Generic;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace GARVEVEX.Foundation.Core.Utils
{
    /// <summary>
    /// Crash and usage reporting through App Center; the app supplies its keys, device id,
    /// start parameters and event listeners.
    /// </summary>
    public abstract class AppCenterReporter : IAppCenterReporterService
    {
        protected abstract string IOSKey { get; }
        protected abstract string AndroidKey { get; }
        protected abstract string DeviceId { get; }

        protected ILoggerService Logger => Resolver.Resolve<ILoggerService>();

        protected virtual Dictionary<string, string> GetAppStartedParams()
        {
            return new Dictionary<string, string>();
        }

        protected virtual void SetCrashNotifyOption()
        {
        }

        protected virtual void LoadAppEventListener()
        {
        }

        /// <summary>
        /// Starts reporting, reports the app start and loads the listeners.
        /// </summary>
        public Task Init()
        {
            AppCenter.Start($"ios={IOSKey};android={AndroidKey}", typeof(Analytics), typeof(Crashes));
            SetCrashNotifyOption();
            AppCenter.SetUserId(DeviceId);
            Analytics.TrackEvent("AppStarted", GetAppStartedParams());
            LoadAppEventListener();
            return Task.CompletedTask;
        }

        public static void TrackEvent(string name, string key, string value)
        {
            Analytics.TrackEvent(name, new Dictionary<string, string> { [key] = value });
        }

        public void AddEvent(string name, Dictionary<string, string> properties, bool critical = false)
        {
            Analytics.TrackEvent(name, properties, critical ? Flags.Critical : Flags.Normal);
        }
    }
}
