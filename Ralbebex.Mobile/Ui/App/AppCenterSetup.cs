/*
 * Reports app analytics through App Center. Start creates one shared instance, registers it as
 * IAppCenterReporterService and awaits Init on the inherited reporter. The overrides supply the
 * device id and the start parameters, make crash reports send without asking the user, and create
 * a nested listener whose handlers track login and route events.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.Routing.Events;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Utils;
using Microsoft.AppCenter.Crashes;

namespace Ralbebex.Mobile.Ui.App
{
    class AppCenterSetup : AppCenterReporter
    {
        static AppCenterSetup _instance;

        /// <summary>
        /// Repeated calls reuse the first instance, but they register it and run Init again each
        /// time.
        /// </summary>
        public static async Task Start()
        {
            if (_instance == null)
            {
                _instance = new AppCenterSetup();
            }

            Resolver.RegisterInstance<IAppCenterReporterService>(_instance);

            await _instance.Init();
        }

        protected override string IOSKey { get; } = "<app-center-ios-key>";
        protected override string AndroidKey { get; } = "<app-center-android-key>";

        protected override string DeviceId
        {
            get
            {
                var activationService = Resolver.Resolve<Communication.Interfaces.IActivationService>();

                // Before activation, the device id reported is the literal "NOT ACTIVATED" rather
                // than the stored one.
                return activationService.IsDeviceActivated()
                    ? Resolver.Resolve<IDeviceInfo>().DeviceId
                    : "NOT ACTIVATED";
            }
        }

        protected override Dictionary<string, string> GetAppStartedParams()
        {
            return new Dictionary<string, string>
            {
                ["DeviceId"] = DeviceId
            };
        }

        protected override void SetCrashNotifyOption()
        {
            Crashes.NotifyUserConfirmation(UserConfirmation.AlwaysSend);
        }

        protected override void LoadAppEventListener()
        {
            Logger.Information("Analytics started");
            // Resolving the listener creates the instance whose SubscribesTo-marked handlers name
            // the events it follows; the result is not kept here.
            Resolver.Resolve<AppEventListener>();
        }

        class AppEventListener
        {
            [SubscribesTo("LoginSuccessfull", typeof(EventHandler<LoginSuccessfulEventArgs>))]
            public void OnLoginSuccessfull(object sender, LoginSuccessfulEventArgs e)
            {
                TrackEvent("LoginSuccessfull", "DriverId", Resolver.Resolve<IDeviceInfo>().DriverId);
            }

            [SubscribesTo("RouteReceived", typeof(EventHandler<RouteReceivedArgs>))]
            public void OnRouteReceived(object sender, RouteReceivedArgs e)
            {
                // Rejected routes are not tracked, so only accepted routes produce a RouteReceived
                // event.
                if (e.RouteRejected)
                {
                    return;
                }

                TrackEvent("RouteReceived", "RouteId", e.Route.RouteId);
            }
        }
    }
}
