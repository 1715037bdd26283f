/*
 * Sends the authentication ticket request through the resolved communicator and handles the reply
 * later, when it arrives on the CommMessageReceived event. OnMessage deserializes the reply and
 * turns it into a response code. On success it stores the ticket and publishes
 * AuthTicketSuccessful. Known failure codes publish AuthTicketUnsuccessful with a text, and any
 * other code raises DefaultMessage. The stored ticket is the only state the class keeps: the
 * validity properties read it, and ResetAuthTicket clears it.
 */
using System;
using Ralbebex.Mobile.Core.Interfaces;
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Messages;
using GARVEVEX.Foundation.Core.Xml;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Services;
using Ralbebex.Mobile.Communication.Events;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Communication.Services
{
    /// <summary>
    /// Requests the authentication ticket with command 40 and keeps it in memory until reset or
    /// replaced.
    /// </summary>
    public class AuthTicketService : IAuthTicketService
    {
        /// <summary>
        /// Created once per instance with a fixed prefix. Unlike the other dependencies below, it
        /// is not looked up through Resolver.
        /// </summary>
        public ILoggerService Logger { get; } = new PrefixLoggerProxy("AuthTicketService");

        protected static ILocalizationService Localization => Resolver.Resolve<ILocalizationService>();

        /// <summary>
        /// Resolved on every access, so later registration changes are picked up.
        /// </summary>
        public IConfiguration Config => Resolver.Resolve<IConfiguration>();

        public IEventUtil EventUtil => Resolver.Resolve<IEventUtil>();

        public ICommunicator Comm => Resolver.Resolve<ICommunicator>();

        public AuthTicket AuthTicket { get; private set; }
        /// <summary>
        /// This only checks that a ticket is present, so an expired ticket still counts here; use
        /// IsValidAuthTicket when expiry matters.
        /// </summary>
        public bool HasAuthTicket => AuthTicket != null;
        public bool IsValidAuthTicket
        {
            get
            {
                // The expiry is compared with DateTime.UtcNow using a strict greater-than. For
                // example, an expiry of 10:00 checked at exactly 10:00 counts as expired.
                if (HasAuthTicket)
                {
                    // A ticket with no expiry time counts as valid indefinitely.
                    return this.AuthTicket.ExpiryTime == null || this.AuthTicket.ExpiryTime.Value > DateTime.UtcNow;
                }

                return false;
            }
        }

        /// <summary>
        /// Raised directly with Invoke in OnMessage, not through EventUtil like the other two
        /// events.
        /// </summary>
        [Publishes("DefaultError", typeof(EventHandler<ErrorCodeEventArgs>))]
        public event EventHandler<ErrorCodeEventArgs> DefaultMessage;

        [Publishes("AuthTicketSuccessful")]
        public event EventHandler AuthTicketSuccessful;

        [Publishes("AuthTicketUnsuccessful", typeof(AuthTicketUnsuccessfulEventArgs))]
        public event EventHandler<AuthTicketUnsuccessfulEventArgs> AuthTicketUnsuccessful;

        /// <summary>
        /// Returns without waiting for the send task. The reply is not returned here; it comes back
        /// later through OnMessage. The forceQueue flag is passed on unchanged.
        /// </summary>
        public void RequestAuthTicket(bool forceQueue=false)
        {
            this.Logger.Information("Send Cmd 40");
            this.Comm.SendMessage<AuthTicketRequest>(new AuthTicketRequest(), forceQueue);
        }

        public void ResetAuthTicket()
        {
            Logger.Information("Reset");
            // No event is published on reset, so subscribers are not told the ticket is gone.
            this.AuthTicket = null;
        }

        protected void PublishAuthTicketSuccessfulEvent()
        {
            EventUtil.PublishEvent(this, AuthTicketSuccessful);
        }

        protected void PublishAuthTicketUnsuccessfulEvent(AuthTicketUnsuccessfulEventArgs args)
        {
            EventUtil.PublishEvent(this, AuthTicketUnsuccessful, args);
        }

        protected void OnGetAuthTicket(AuthTicketResponse authTicketResponse)
        {
            // The ticket is stored before the event is published, so AuthTicketSuccessful handlers
            // already see the new ticket. Any earlier ticket is replaced.
            this.AuthTicket = authTicketResponse.AuthenticationTicket;
            this.PublishAuthTicketSuccessfulEvent();
        }

        [SubscribesTo("CommMessageReceived", typeof(EventHandler<MessageEventArgs>))]
        public void OnMessage(object sender, MessageEventArgs e)
        {
            // Null event args are ignored without logging.
            if (e == null)
            {
                return;
            }
            // Every message received by the communicator reaches this handler, and messages for
            // other commands pass through untouched.
            if (e.Command == Commands.AuthTicket)
            {
                try
                {
                    // The body is deserialized even when the message is invalid, but then only the
                    // code decides the outcome. For example, a valid message with Res
                    // DEVICE_NOT_FOUND publishes "Device not found.".
                    AuthTicketResponse message = Serializer.Deserialize<AuthTicketResponse>(e.ResponseBody);
                    // An invalid message is mapped to MESSAGE_EXCEPTION whatever its body says; a
                    // valid one with a Res that cannot be parsed falls back to OK.
                    WirelessResponseCodes code = e.IsValid ? EnumUtil.Parse(message.Res, WirelessResponseCodes.OK) : WirelessResponseCodes.MESSAGE_EXCEPTION;
                    Logger.Debug($"Cmd 40 response code: {code}");

                    switch (code)
                    {
                        case WirelessResponseCodes.OK:
                        // MSG_ATTACHED is handled as a success, the same as OK.
                        case WirelessResponseCodes.MSG_ATTACHED:
                            OnGetAuthTicket(message);
                            break;
                        // None of the failure cases touch the stored ticket, so an earlier ticket
                        // stays in place. Only a success replaces it.
                        case WirelessResponseCodes.NOT_OK:
                            PublishAuthTicketUnsuccessfulEvent(new AuthTicketUnsuccessfulEventArgs("The required configuration parameters are not available in request.", code));
                            break;
                        case WirelessResponseCodes.DEVICE_NOT_FOUND:
                            PublishAuthTicketUnsuccessfulEvent(new AuthTicketUnsuccessfulEventArgs("Device not found.", code));
                            break;
                        case WirelessResponseCodes.DRIVER_NOT_FOUND:
                            PublishAuthTicketUnsuccessfulEvent(new AuthTicketUnsuccessfulEventArgs("Driver not recognized.", code));
                            break;
                        case WirelessResponseCodes.INTERNAL_ERROR:
                            // Some of these texts look like localization keys and others are plain
                            // English; they are passed on unchanged.
                            PublishAuthTicketUnsuccessfulEvent(new AuthTicketUnsuccessfulEventArgs("Common_InternalError", code));
                            break;
                        case WirelessResponseCodes.INVALID_MESSAGE_SYNTAX:
                            PublishAuthTicketUnsuccessfulEvent(new AuthTicketUnsuccessfulEventArgs("AuthTicket message invalid due to syntax error.", code));
                            break;
                        case WirelessResponseCodes.ORGANIZATION_MISMATCH:
                            PublishAuthTicketUnsuccessfulEvent(new AuthTicketUnsuccessfulEventArgs("Activation_WrongOrganization", code));
                            break;
                        case WirelessResponseCodes.INVALID_RIGHTS:
                            PublishAuthTicketUnsuccessfulEvent(new AuthTicketUnsuccessfulEventArgs("Requesting user does not have access rights.", code));
                            break;
                        default:
                            // Codes with no case here, MESSAGE_EXCEPTION among them, go out as a
                            // generic error and not as an unsuccessful ticket.
                            DefaultMessage?.Invoke(this, new ErrorCodeEventArgs(code));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Get AuthTicket error");
                    // Rethrown after logging, so the exception reaches the event publisher.
                    throw;
                }
            }
        }
    }
}
