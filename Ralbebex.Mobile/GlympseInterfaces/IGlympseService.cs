/*
 * Declares the contract for starting and stopping the service, for sending, cancelling and
 * re-timing one ticket per stop, and for an SMS capability flag.
 */
using Ralbebex.Mobile.Routing.Model.Models;
using System;

namespace Ralbebex.Mobile.GlympseInterfaces
{
    public interface IGlympseService
    {
        void Init();
        void SendTicket(Stop stop);
        void CancelTicket(Stop stop, string message = null);
        void UpdateTicketEta(Stop stop);
        void Stop();

        Boolean CanSendSms { get; }
    }
}
