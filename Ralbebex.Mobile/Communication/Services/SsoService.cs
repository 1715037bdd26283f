/*
 * Runs single sign-on login and logout and reports each outcome through published events. A login
 * first sends a preamble request: the SAML2 path hands a redirect URL to the authenticator, and
 * the Gln path raises a password event whose arguments go back into SendBasicLoginRequest.
 * OnBrowserRedirect receives the browser's return to a "login" or "logout" host, and a login
 * ticket is exchanged for a user profile that must have both the driver role and the mlx
 * subscription. AuthTicket, UserProfile, AuthType and IsAuthExpired are shared state, and Clear
 * resets them. Login and logout share one timeout timer; it is armed when a request starts and
 * cancelled on every success or failure path.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.Xml;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Communication.Sso;
using System;
using System.Threading.Tasks;
using System.Web;
using Unity;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Events;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Communication.Services
{
    public class SsoService : ISsoService
    {
        #region Fields
        private readonly SsoCommunicator ssoCommunicator = new SsoCommunicator();
        private readonly ISsoAuthenticator ssoAuthenticator = Resolver.Resolve<ISsoAuthenticator>();
        private readonly IConfiguration Config = Resolver.Resolve<IConfiguration>();

        /// <summary>
        /// One-shot 45-second timer (45 * 1000 ms) used for both login and logout. Each result path
        /// cancels it, so the timeout handler does not report a failure after a result has already
        /// been reported.
        /// </summary>
        private readonly ActionTimer ssoTimeoutTimer = new ActionTimer(45 * 1000);
        #endregion

        #region Properties
        public string AuthTicket { get; private set; } = null;
        public SsoUserProfile UserProfile { get; private set; } = null;
        public bool IsAuthExpired { get; private set; } = false;
        public SsoAuthType AuthType { get; private set; } = SsoAuthType.None;
        #endregion

        #region Login Process
        /// <summary>
        /// Accepts a bare name such as "jsmith" only when Config.SsoDomain is non-empty. A name
        /// containing "@" is accepted regardless, and null or empty is rejected.
        /// </summary>
        public bool IsValidSsoUsername(string username)
        {
            if (String.IsNullOrEmpty(username))
                return false;

            bool usernameContainsDomain = (username.Contains("@"));
            bool SsoDomainIsConfigured = !string.IsNullOrEmpty(Config.SsoDomain);
            return usernameContainsDomain || SsoDomainIsConfigured;
        }

        /// <summary>
        /// Compares against the stored profile case-insensitively. A profile name without "@" gets
        /// "@" plus the profile's Domain appended first, so a bare profile name can match a
        /// username that includes the domain.
        /// </summary>
        public bool UsernameMatchesProfile(string username)
        {
            bool match = false;
            // username is required to contain domain (caller will not make call if domain has not been specified)
            if (username?.Contains("@") == true)
            {
                var profile = UserProfile?.UserName;
                if (profile != null)
                {
                    if (!profile.Contains("@"))
                        profile += "@" + UserProfile.Domain;
                    match = username.EqualsInvariantIgnoreCase(profile);
                    if (!match)
                        SsoLogger.Warning($"Username '{username}' does not match user profile username '{profile}'");
                }
                else
                {
                    SsoLogger.Warning($"Invalid profile when checking username '{username}'");
                }
            }
            else
            {
                SsoLogger.Warning($"Profile check using invalid username '{username}'");
                return false;
            }

            return match;
        }

        public async Task SendLoginRequest ( string username )
        {
            // Clear also wipes the persisted ticket store, so a previous session's data cannot
            // leak into this attempt.
            Clear();   // make sure UserProfile is not set when events are received (see OnBrowserRedirect)

            // The timer is armed before the awaited preamble, so a slow preamble counts toward the
            // 45 seconds.
            ssoTimeoutTimer.OneShot(OnSsoLoginTimeout);
            var preambleResponse = await ssoCommunicator.SendPreambleRequest(username);
            // Stays false when the preamble is null, the method is unknown, or the chosen path has
            // no URL. Each of these is reported as an internal error.
            var started = false;
            if (preambleResponse != null)
            {
                // SAML2 is checked first, so a response with both flags set takes the SAML2 path.
                if (preambleResponse.UseSaml2)
                {
                    AuthType = SsoAuthType.Saml2;
                    started = SendLoginRequestViaSaml2(preambleResponse);
                }   
                else if (preambleResponse.UseGln)
                {
                    AuthType = SsoAuthType.BasicAuth;
                    started = StartLoginRequestViaGln(preambleResponse);
                }
                else
                {
                    SsoLogger.Error("Unknown SSO method: " + preambleResponse.SsoMethod);
                }
            }
            if (!started)
            {
                SsoLogger.Error("Preamble login request failed");
                SendLoginUnsuccessfulEvent(false, true);
            }
        }

        /// <summary>
        /// Returns true once the authenticator is given the URL. The ticket arrives later through
        /// OnBrowserRedirect with host "login".
        /// </summary>
        protected bool SendLoginRequestViaSaml2(SsoPreambleResponse resp)
        {
            SsoLogger.Debug("Login authorize using SAML2");
            // redirect to URI returned by preamble server request
            if (resp.RedirectUrl?.Url != null)
            {
                ssoAuthenticator.Authorize(resp.RedirectUrl.Url);
                return true;
            }
            SsoLogger.Error("Redirect URL not defined");
            return false;
        }

        [Publishes("SsoPassword", typeof(EventHandler<SsoPasswordEventArgs>))]
        public event EventHandler<SsoPasswordEventArgs> SsoPasswordEvent;
        /// <summary>
        /// Makes no server call; it only raises SsoPasswordEvent with the driver id and auth URL.
        /// It returns true even when nobody subscribes, leaving the timer to end the attempt.
        /// </summary>
        protected bool StartLoginRequestViaGln(SsoPreambleResponse resp)
        {
            SsoLogger.Debug("Login authorize using GLN");
            // redirect to URI returned by preamble server request
            if (resp.AuthUrl?.Url != null)
            {
                SsoPasswordEvent?.Invoke(this, new SsoPasswordEventArgs
                {
                    DriverId = Config.DeviceInfo.DriverId,
                    AuthUrl = resp.AuthUrl.Url,
                });
                return true;
            }
            SsoLogger.Error("Redirect URL not defined");
            return false;
        }

        /// <summary>
        /// Fire-and-forget on the thread pool, with the timer re-armed for this second stage. A
        /// null profile reaches ProcessUserProfile's errMsg branch, which reports
        /// "Login_PasswordInvalid".
        /// </summary>
        public void SendBasicLoginRequest(SsoPasswordEventArgs args)
        {
            Task.Run(async () => {
                ssoTimeoutTimer.OneShot(OnSsoLoginTimeout);
                var profile = await ssoCommunicator.SendBasicLoginRequest(args);
                ProcessUserProfile(profile, "Login_PasswordInvalid");
            });
        }

        [SubscribesTo("BrowserRedirect", typeof(EventHandler<BrowserRedirectEventArgs>))]
        public void OnBrowserRedirect(object sender, BrowserRedirectEventArgs e)
        {
            // A null or malformed URI makes the Uri constructor throw. The catch only logs, so no
            // event is raised and a pending timer eventually reports the timeout.
            var uriString = e?.UriString;
            try
            {
                var uri = new Uri(uriString);

                if (uri.Host == "login")
                {
                    ProcessLoginResponse(uri);
                }
                else if (uri.Host == "logout")
                {
                    ProcessLogoutResponse(uri);
                }
                else
                {
                    SsoLogger.Warning("Unexpected redirect target: " + uri.Host + "  uri: " + uriString);
                }
            }
            catch (Exception ex)
            {
                SsoLogger.Error("Error parsing redirect target: " + ex.Message + "  uri: " + uriString);
            }
        }

        /// <summary>
        /// The ticket is exchanged in the background, with AuthType sent as its integer value.
        /// </summary>
        protected void ProcessLoginResponse(Uri uri)
        {
            SsoLogger.Debug("Login response received");
            IsAuthExpired = false;
            AuthTicket = ExtractAuthTicket(uri.Query);
            if (AuthTicket != null)
            {
                Task.Run(async () => {
                    var userProfile = await ssoCommunicator.ProcessAuthTicket(AuthTicket, (int)AuthType);
                    ProcessUserProfile(userProfile);
                });
            }
            else
            {
                LoginFailed("authTicket not found");
            }
        }

        /// <summary>
        /// A profile with a UserName must pass both checks. For example, a profile with neither
        /// role nor subscription logs "subscription and role" and fails. With no profile, a
        /// supplied errMsg is passed on unchanged; otherwise a generic failure is raised.
        /// </summary>
        protected void ProcessUserProfile(SsoUserProfile userProfile, string errMsg = null)
        {
            if (userProfile?.UserName != null)
            {
                var hasDriverRole = userProfile.HasRole(SsoRoles.drivers);
                var hasSubscription = userProfile.HasSubscription(SsoSubscriptions.mlx);
                if (hasDriverRole && hasSubscription)
                {
                    SsoLogger.Debug($"GeotabSession -- {(userProfile.GeotabSession != null ? "received" : "missing")}");
                    var ss = Resolver.Resolve<IKeyValueStoreService>();
                    // The profile's session object is stored before the success event, so
                    // subscribers can read it.
                    ss.SaveEntity(userProfile.GeotabSession);
                    LoginSuccessful(userProfile);
                }
                else
                {
                    var info = new List<string>();
                    if (!hasSubscription)
                        info.Add("subscription");
                    if (!hasDriverRole)
                        info.Add("role");
                    SsoLogger.Debug("User profile does not have valid " + String.Join(" and ", info));
                    LoginFailed("access not permitted");
                }
            }
            else if (errMsg != null)
            {
                // generate login unsuccessful event
                SsoLogger.Warning("login failed: " + errMsg);
                SendLoginUnsuccessfulEvent(false, false, errMsg);
            }
            else
            {
                LoginFailed("user profile not received");
            }
        }

        /// <summary>
        /// Skips the name plus one character for "=" and decodes the rest. For example,
        /// "?authTicket=abc%3D" gives index 1, substring from 12 is "abc%3D", and the result is
        /// "abc=". Returns null when the name is absent.
        /// </summary>
        protected string ExtractAuthTicket(string query)
        {
            int i = query.IndexOf("authTicket");
            if (i >= 0)
            {
                return HttpUtility.UrlDecode(query.Substring(i + "authTicket".Length + 1));
            }
            return null;
        }

        void OnSsoLoginTimeout()
        {
            SsoLogger.Warning("Login timeout");
            // generate login unsuccessful event
            SendLoginUnsuccessfulEvent(true);
        }

        [Publishes("SsoLoginSuccess")]
        public event EventHandler SsoLoginSuccessEvent;

        /// <summary>
        /// UserProfile is assigned only here, on success, after the timer is cancelled.
        /// </summary>
        void LoginSuccessful(SsoUserProfile userProfile)
        {
            ssoTimeoutTimer.Cancel();

            UserProfile = userProfile;
            // generate login successful event
            SsoLoginSuccessEvent?.Invoke(this, System.EventArgs.Empty);
        }

        void LoginFailed(string logInfo)
        {
            SsoLogger.Warning("Login failed: " + logInfo);
            // generate login unsuccessful event
            SendLoginUnsuccessfulEvent();
        }

        [Publishes("LoginUnsuccessfull")]
        public event EventHandler<LoginUnsuccessfulEventArgs> LoginUnsuccessfulEvent;

        /// <summary>
        /// Every login failure path passes through here, so the timer is always cancelled before
        /// subscribers run.
        /// </summary>
        void SendLoginUnsuccessfulEvent(bool isSsoTimeout = false, bool isInternalError = false, string errMsg = null)
        {
            ssoTimeoutTimer.Cancel();

            LoginUnsuccessfulEvent?.Invoke(this, new LoginUnsuccessfulEventArgs(isInternalError) { IsSsoTimeout = isSsoTimeout, ErrMsg = errMsg });
        }
        #endregion

        #region Logout Process
        /// <summary>
        /// With no ticket, logout completes locally at once. With a ticket, a redirect result is
        /// finished later by OnBrowserRedirect with host "logout", an already-closed session
        /// completes locally, and anything else raises the failure event.
        /// </summary>
        public async Task SendLogoutRequest()
        {
            if (!string.IsNullOrEmpty(AuthTicket))
            {
                ssoTimeoutTimer.OneShot(OnSsoLogoutTimeout);
                var result = await ssoCommunicator.SendLogoutRequest(AuthTicket);
                if (result?.RedirectUrl != null)
                {
                    SsoLogger.Debug("Logout authorize");
                    // redirect to URI returned by logout server request
                    ssoAuthenticator.Authorize(result.RedirectUrl.Url);
                }
                else if (result?.SessionAlreadyClosed == true)
                {
                    SsoLogger.Info("Logout ignored -- session already closed");
                    ProcessLogoutResponse(null);
                }
                else
                {
                    SsoLogger.Error("Logout request failed");
                    SendLogoutFailedEvent(false);
                }
            }
            else
            {
                SsoLogger.Debug("Logout not sent -- auth ticket not defined");
                ProcessLogoutResponse(null);
            }
        }

        [Publishes("SsoLogoutSuccess")]
        public event EventHandler SsoLogoutSuccessEvent;

        void SendLogoutSuccessEvent()
        {
            SsoLogoutSuccessEvent(this, System.EventArgs.Empty);
        }

        void OnSsoLogoutTimeout()
        {
            SsoLogger.Warning("Logout timeout");
            // generate logout unsuccessful event
            SendLogoutFailedEvent(true);
        }

        [Publishes("SsoLogoutFailed")]
        public event EventHandler<SsoLogoutFailedEventArgs> LogoutFailedEvent;

        void SendLogoutFailedEvent(bool isSsoTimeout)
        {
            ssoTimeoutTimer.Cancel();
            // Includes the driver id so subscribers know whose logout failed.
            LogoutFailedEvent?.Invoke(this, new SsoLogoutFailedEventArgs { IsSsoTimeout = isSsoTimeout, DriverId = Config.DeviceInfo.DriverId });
        }

        /// <summary>
        /// A null uri means logout completed locally without a browser round trip. Clear runs
        /// before the success event, so subscribers observe cleared state.
        /// </summary>
        protected void ProcessLogoutResponse(Uri uri)
        {
            SsoLogger.Info("Complete logout");
            ssoTimeoutTimer.Cancel();

            if (uri != null)
            {
                SsoLogger.Debug("Logout response uri.Query: " + uri.Query);
                LogUriQueryParams(uri, "Received logout response");
            }
            Clear();
            // generate successful logout event
            SendLogoutSuccessEvent();
        }

        /// <summary>
        /// Builds one log entry with each query parameter on its own tab-indented line. A parse
        /// error is logged as a warning, and the prefix is still logged.
        /// </summary>
        void LogUriQueryParams(Uri uri, string prefix)
        {
            var sb = new System.Text.StringBuilder(prefix);
            try
            {
                var nv = HttpUtility.ParseQueryString(uri.Query);
                if (nv.Count > 0)
                {
                    sb.Append(" -- params:");
                    foreach (var k in nv.AllKeys)
                    {
                        var v = HttpUtility.UrlDecode(nv[k]);
                        sb.Append("\n\t" + k + "=" + v);
                    }
                }
            }
            catch (Exception ex)
            {
                SsoLogger.Warning(prefix + "-- error parsing URI query: " + ex.Message);
            }
            SsoLogger.Info(sb.ToString());
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Only flags expiry when a ticket is held. The ticket itself is kept, so a later logout
        /// can still send it.
        /// </summary>
        public void Unauthorized()
        {
            if (AuthTicket != null)
            {
                // SSO authentication expired
                IsAuthExpired = true;
            }
        }

        public void Clear()
        {
            AuthType = SsoAuthType.None;
            IsAuthExpired = false;
            UserProfile = null;
            AuthTicket = null;
            // The ticket store is resolved on each call, and clearing it is skipped if resolution
            // yields null.
            Resolver.Resolve<ISsoAuthTicketService>()?.ClearDb();
        }

        /// <summary>
        /// Restores a session from stored data. The stored profile XML goes through the same role
        /// and subscription checks as a live login, and "Load from DB" is the message reported when
        /// the profile has no UserName.
        /// </summary>
        public void ProcessAuthTicketInfo(ISsoAuthTicketInfo info)
        {
            AuthType = info.AuthType.ToEnum(SsoAuthType.None);
            AuthTicket = info.AuthTicket;
            ProcessUserProfile(new SsoUserProfile(info.UserProfileSoapXml), "Load from DB");
        }
        #endregion
    }
}
