/*
 * Runs single sign-on. It checks and matches usernames, sends login, basic login and logout
 * requests, and holds the auth ticket, its expiry state, the auth type and the user profile.
 * Outcomes go out through five events tagged with broker topics, covering a password event, login
 * success or failure, and logout success or failure.
 */
using System;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Communication.Sso;
using Ralbebex.Mobile.Core.Events;
using Ralbebex.Mobile.Core.Interfaces;

namespace Ralbebex.Mobile.Communication.Interfaces
{
    public interface ISsoService
    {
        [Publishes("SsoPassword", typeof(EventHandler<SsoPasswordEventArgs>))]
        event EventHandler<SsoPasswordEventArgs> SsoPasswordEvent;

        [Publishes("SsoLoginSuccess")]
        event EventHandler SsoLoginSuccessEvent;

        /// <summary>
        /// Subscribers must use this exact topic string to receive the event.
        /// </summary>
        [Publishes("LoginUnsuccessfull")]
        event EventHandler<LoginUnsuccessfulEventArgs> LoginUnsuccessfulEvent;
        
        [Publishes("SsoLogoutSuccess")]
        event EventHandler SsoLogoutSuccessEvent;
        
        [Publishes("SsoLogoutFailed")]
        event EventHandler<SsoLogoutFailedEventArgs> LogoutFailedEvent;
        
        string AuthTicket { get; }

        bool IsAuthExpired { get; }

        SsoAuthType AuthType { get; }

        void Unauthorized();

        bool IsValidSsoUsername(string loginName);

        bool UsernameMatchesProfile(string username);

        Task SendLoginRequest(string username);
        
        /// <summary>
        /// Takes the same SsoPasswordEventArgs type that SsoPasswordEvent carries.
        /// </summary>
        void SendBasicLoginRequest(SsoPasswordEventArgs args);

        Task SendLogoutRequest();
        
        void Clear();
        
        SsoUserProfile UserProfile { get; }

        void ProcessAuthTicketInfo(ISsoAuthTicketInfo info);
    }
}
