/*
 * Holds the current authentication ticket and lets callers request a new one or reset it.
 */
using Ralbebex.Mobile.Communication.Messages;

namespace Ralbebex.Mobile.Communication.Interfaces
{
    public interface IAuthTicketService
    {
		bool HasAuthTicket { get; }
        bool IsValidAuthTicket { get; }
		AuthTicket AuthTicket { get; }

		void RequestAuthTicket(bool forceQueue = false);
        void ResetAuthTicket();
    }
}
