/*
 * Connects the app's login and logout events to the Glympse EnRoute SDK. LoggedIn and LoggedOut
 * queue work on the main thread, which calls Login or Logout. Login wraps a factory-made
 * GEnRouteManager in an EnRouteConnectionManager and runs Connect. Logout runs Disconnect and
 * drops that manager. The connection manager listens to the SDK and turns its event bitmasks into
 * one-shot task results, which Connect and Disconnect await to step through start, login, sync and
 * logout in order. A logout still running is awaited before a new login starts.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.GlympseInterfaces;
using Glympse.EnRoute;
using Glympse.Toolbox;
using Unity;
using DependencyAttribute = Unity.DependencyAttribute;
using Xamarin.Forms;

namespace Ralbebex.Mobile.GlympseServices
{
    internal static class LocalExtenstions
    {
        /// <summary>
        /// True only when every bit of mask is set in i: for events 5 and mask 4, 5 &amp; 4 is 4,
        /// so the result is true.
        /// </summary>
        public static bool ContainsFlag(this int i, int mask) => (i & mask) == mask;

        /// <summary>
        /// Keeps only characters with codes below 128, so "José" becomes "Jos".
        /// </summary>
        public static string AsciiOny(this string target) => new string(target.Where(c => c < 128).ToArray());
    }

    public class GlympseEnrouteService : IGlympseEnrouteService
    {
        [Dependency]
        public IConfiguration Config { get; set; }

        [Dependency]
        public ILoggerService Logger { get; set; }

        [Dependency]
        public IGlympseEnrouteFactory Factory { get; set; }

        /// <summary>
        /// Null until Login has created a connection manager, and null again once Logout clears it.
        /// </summary>
        public GEnRouteManager Manager => glympseConnectionManager?.Manager;

        private class EnRouteConnectionManager : GListener
        {
            /// <summary>
            /// Single-bit masks tested against the events argument of eventsOccurred, so one
            /// callback can carry several of them at once.
            /// </summary>
            private const int EventLoginCompleted = 1;
            private const int EventLogoutCompleted = 2;
            private const int EventInviteSent = 4;
            private const int EventInviteError = 8;
            private const int EventSetChanged = 16;

            private ILoggerService logger;
            private string glympseUserName;

            public GEnRouteManager Manager { get; private set; }

            /// <summary>
            /// Each source is completed only through TrySetResult, so the first result wins and
            /// later ones are ignored. Every Login builds a new connection manager, so each session
            /// gets a fresh set.
            /// </summary>
            private TaskCompletionSource<bool> synced = new TaskCompletionSource<bool>(false);
            private TaskCompletionSource<bool> started = new TaskCompletionSource<bool>(false);
            private TaskCompletionSource<bool> authentication = new TaskCompletionSource<bool>(false);
            private TaskCompletionSource<bool> logout = new TaskCompletionSource<bool>(false);
            private TaskCompletionSource<bool> stopped = new TaskCompletionSource<bool>(false);

          

            public EnRouteConnectionManager(GlympseEnrouteService parent,
                                            string glympseUserName,
                                            GEnRouteManager manager)
            {
                logger = parent.Logger;
                this.glympseUserName = glympseUserName;
                Manager = manager;

                if (Resolver.Resolve<IConfiguration>().IsDemoMode)
                {
                    manager.overrideLoggingLevels(1, 1);
                }
            }
        

            /// <summary>
            /// SDK callback: each flag is checked on its own, so one call can complete several
            /// waiting tasks.
            /// </summary>
            public void eventsOccurred(GSource source, int listener, int events, object param1, object param2)
            {
                logger.Debug("Glympse-EnRoute SDK got events: " + events.ToString());
                if (events.ContainsFlag(EventSetChanged))
                {
                    synced.TrySetResult(true);
                }
                // An invite error completes stopped for Disconnect and fails started and synced,
                // so a Connect waiting on either resumes with false.
                if (events.ContainsFlag(EventInviteError))
                {
                    stopped.TrySetResult(true);
                    synced.TrySetResult(false);
                    started.TrySetResult(false);
                }

                if (events.ContainsFlag(EventInviteSent))
                {
                    started.TrySetResult(true);
                }

                if (events.ContainsFlag(EventLoginCompleted))
                {
                    authentication.TrySetResult(true);
                }
                // Logout completion also fails authentication, so a login still awaited in Connect
                // resumes with false.
                if (events.ContainsFlag(EventLogoutCompleted))
                {
                    logout.TrySetResult(true);
                    authentication.TrySetResult(false);
                }
            }

            public async Task Connect()
            {
                logger.Warning("Glympse-EnRoute SDK initializing...");

                try
                {
                    // The listener is registered before start because eventsOccurred is the only
                    // place where started becomes true.
                    Manager.addListener(this);
                    Manager.setAuthenticationMode(1);

                    var success = Manager.start();

                    if (success)
                    {
                        // Waits for an invite-sent event with no timeout, so Connect stays pending
                        // until eventsOccurred or Disconnect completes started.
                        success = await started.Task;
                    }

                    if (success)
                    {
                        // Logs in again when the SDK asks for it or when the logged-in agent's
                        // name differs from the requested user. A null agent yields a null name,
                        // which never equals the user name.
                        if (Manager.isLoginNeeded() || !glympseUserName.Equals(Manager.getLoggedInAgent()?.getName()))
                        {
                            success = Manager.loginWithCredentials(glympseUserName, "<password>");
                            if (success)
                            {
                                success = await authentication.Task;
                            }

                            if (success)
                            {
                                logger.Information("Glympse-EnRoute login succeeded for " + glympseUserName);
                            }
                            else
                            {
                                logger.Error("Glympse-EnRoute login failed for " + glympseUserName);
                            }
                        }
                        else
                        {
                            logger.Error("Glympse-EnRoute login credentials cached for " + glympseUserName);
                        }

                        // Reached even after a failed login. A set-changed event completes synced
                        // with true, while an invite error or Disconnect completes it with false.
                        if (await synced.Task)
                        {
                            var agent = Manager.getLoggedInAgent();
                            logger.Information("Glympse-EnRoute SDK synced id: " + agent?.getId() + " email: " + agent?.getEmail());
                            // Device registration follows only a successful sync, and the ?. skips
                            // it if the resolver returns null.
                            Resolver.Resolve<IGlympseDeviceTokenService>()?.RegisterDevice();
                        }
                        else
                        {
                            logger.Warning("Glympse-EnRoute SDK could not be synced");
                        }
                    }
                    else
                    {
                        logger.Warning("Glympse-EnRoute SDK could not be started");
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and not rethrown, so the await in Login completes
                    // normally.
                    logger.Error(ex, "Glympse-EnRoute SDK intialization exception");
                }
            }

            public async Task Disconnect()
            {
                try
                {
                    logger.Error("Glympse-EnRoute SDK disconnecting...");
                    // Completing synced first releases a Connect that is still waiting for sync.
                    synced.TrySetResult(false);

                    if (Manager.isStarted())
                    {
                        authentication.TrySetResult(false);
                        if (!Manager.isLoginNeeded())
                        {
                            Manager.logout(1);

                            try
                            {
                                // Each wait is bounded at 5000. On a TimeoutException the error is
                                // logged and the listener is still removed below. stopped is
                                // completed only by an invite error.
                                await logout.Task.AwaitFor(5000);
                                await stopped.Task.AwaitFor(5000);
                            }
                            catch (TimeoutException)
                            {
                                logger.Error("Glympse-EnRoute SDK logout did not complete");
                            }
                        }
                    }
                    // Fails started for any Connect still waiting on start, then stops event
                    // delivery to this instance.
                    started.TrySetResult(false);
                    Manager.removeListener(this);
                    logger.Error("Glympse-EnRoute SDK disconnected");
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "Glympse-EnRoute SDK disconnecting error");
                }
            }
        }
        private EnRouteConnectionManager glympseConnectionManager;

        private string GlympseUserName(string driverName, string orgId)
        {
            return driverName.AsciiOny() + "@" + orgId.AsciiOny() + ".com";
        }

        public async Task Login(string glympseUserName)
        {
            try
            {
                // Every call builds a new connection manager with fresh task sources and stores it
                // in the field before Connect runs.
                glympseConnectionManager = new EnRouteConnectionManager(this, glympseUserName, Factory.CreateManager());
                await glympseConnectionManager.Connect();
            }
            catch (Exception exc)
            {
                Logger.Error(exc, "Glympse-EnRoute SDK failed to initialize");
            }
        }

        public async Task Logout()
        {
            if (glympseConnectionManager != null)
            {
                await glympseConnectionManager.Disconnect();
            }

            // Cleared even when Disconnect only logged an error.
            glympseConnectionManager = null;
        }

        /// <summary>
        /// Holds the Logout started by LoggedOut so that a later LoggedIn can await it. Both
        /// handlers touch it only inside main-thread callbacks.
        /// </summary>
        private Task _logOutTask = null;

        [SubscribesTo("LoginSuccessfull", typeof(EventHandler<LoginSuccessfulEventArgs>))]
        public void LoggedIn(object sender, LoginSuccessfulEventArgs e)
        {
            if (Config.GlympseEnRouteEnabled)
            {
                // In demo mode the first eight characters of the driver id are dropped. A shorter
                // id makes Substring throw here, before any work is queued.
                var driverName = Config.IsDemoMode ? Config.DeviceInfo.DriverId.Substring(8) : Config.DeviceInfo.DriverId;
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Lets the old session's Disconnect finish before Login replaces
                    // glympseConnectionManager.
                    if (_logOutTask != null)
                        await _logOutTask;
                    await Login(GlympseUserName(driverName, Config.DeviceInfo.OrgId));
                });
            }
        }

        [SubscribesTo("LogoutSuccessfull", typeof(EventHandler<LogoutSuccessfulEventArgs>))]
        public void LoggedOut(object sender, LogoutSuccessfulEventArgs e)
        {
            if (Config.GlympseEnRouteEnabled)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The task is stored before it is awaited, so a LoggedIn callback running in
                    // the meantime can wait on it.
                    _logOutTask = Logout();
                    await _logOutTask;
                    _logOutTask = null;
                });
            }
        }
    }
}
