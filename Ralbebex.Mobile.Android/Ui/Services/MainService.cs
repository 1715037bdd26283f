/*
 * Android foreground service that, while started, runs a background thread logging memory use and
 * battery state once a minute. Intents with the start and stop actions switch it on and off
 * through OnStartCommand. The isRunning flag makes a repeated start or stop do nothing, and the
 * thread runs while the loop field is non-null. Bound clients receive a MainServiceBinder that
 * hands back the service instance.
 */
using System;
using System.Threading;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

using Ralbebex.Mobile.Android.Ui.Activities;

using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Android.Ui.Services
{
    [Service(Label = SERVICE_LABEL)]

    public class MainService : Service
    {
        public const string ACTION_START_SERVICE = "StartService";
        public const string ACTION_STOP_SERVICE = "StopService";
        public const string SERVICE_LABEL = "Core service";

        /// <summary>
        /// Set only after the foreground notification and the thread have both started, so a failed
        /// start leaves it false and a later start intent tries again.
        /// </summary>
        private bool isRunning = false;
        private Thread loop = null;

        public bool IsRunning => isRunning;

        public override IBinder OnBind(Intent intent)
        {
            return (new MainServiceBinder(this));
        }

        public override void OnDestroy()
        {
            LogInfo("Destroyed");

            isRunning = false;

            base.OnDestroy();
        }

        [return: GeneratedEnum]
        public override StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId)
        {
            // A sticky restart after the process is killed delivers a null intent, which this
            // check ignores.
            if (intent != null && intent.Action != null)
            {
                switch (intent.Action)
                {
                    case ACTION_START_SERVICE:
                        {
                            if (!isRunning)
                            {
                                Notification notification = null;
                                try
                                {
                                    notification = MainForm.CreateNotificationForMainActivity(); // MainActivity
                                }
                                catch 
                                { 
                                    LogInfo("Error creating service notification", true);
                                    // This break leaves the switch, so the service neither enters
                                    // the foreground nor starts the loop.
                                    break; 
                                }

                                // Promotes the service to the foreground; the notification stays
                                // visible until StopForeground(true) removes it.
                                StartForeground(MainForm.SERVICE_NOTIFICATION_ID, notification);

                                loop = new Thread(new ThreadStart(() =>
                                {
                                    // The thread keeps running while the loop field is non-null.
                                    // The empty catch also swallows the interrupt that wakes Sleep
                                    // during stop, after which this condition is checked again.
                                    while (loop != null)
                                    {
                                        try
                                        {
                                            var ps = Resolver.Resolve<IPlatformService>();
                                            if (ps != null)
                                            {
                                                LogInfo($"Memory available/consumed: {ps.AvailableMemory:N2}/{ps.AppConsumedMemory:N2} MB");

                                                var bm = ps.BatteryMonitor;

                                                LogInfo($"Battery level: {bm.BatteryLevel} %, charging: {(bm.IsBatteryCharging ? "T" : "F")}");
                                            }
                                            else
                                            {
                                                LogInfo("Check");
                                            }

                                            // 60000 ms gives one log entry per minute.
                                            Thread.Sleep(60000);
                                        }
                                        catch { }
                                    }
                                }));

                                loop.Start();

                                isRunning = true;

                                LogInfo("Started");
                            }
                            else
                            {
                                LogInfo("Service is already running");
                            }
                        }
                        break;

                    case ACTION_STOP_SERVICE:
                        {
                            if (isRunning)
                            {
                                // Removes the notification, then stops the service. The flag is
                                // cleared before the thread is woken to end its loop.
                                StopForeground(true);
                                StopSelf();

                                isRunning = false;

                                LogInfo("Stopped");

                                loop?.Interrupt();
                                loop = null;
                            }
                        }
                        break;
                }
            }

            // Sticky is returned for every case, including unknown actions and a failed start.
            return StartCommandResult.Sticky;
        }

        void LogInfo(string text, bool isError = false)
        {
            // Uses the runtime type name, so a message reads like "MainService -- Started".
            string prefix = $"{GetType().Name} -- ";

            if (!isError)
            {
                Resolver.Resolve<ILoggerService>()?.Information(prefix + text);
            }
            else
            {
                Resolver.Resolve<ILoggerService>()?.Error(prefix + text);
            }
        }
    }

    /// <summary>
    /// Lets a client bound to MainService reach the running instance directly through GetService;
    /// OnBind creates a new binder on each call.
    /// </summary>
    public class MainServiceBinder : Binder
    {
        MainService service;

        public MainServiceBinder(MainService service)
        {
            this.service = service;
        }

        public MainService GetService()
        {
            return (service);
        }
    }
}
