/*
 * Broadcasts a stop's status. The request is optional, and the broadcast type defaults to
 * ReceiveStopStatus. BroadcastStopMessages takes only the stop and an optional request.
 */
using Ralbebex.Mobile.Routing.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Communication.Interfaces;

namespace Ralbebex.Mobile.Routing.Interfaces
{
    public interface IStatusMessageBroadcastService
    {
        void BroadcastStopStatusMessage(Stop stop, IRequest req = null, MessageBroadcastType.BroadcastType type = MessageBroadcastType.BroadcastType.ReceiveStopStatus);
        void BroadcastStopMessages(Stop stop, IRequest req = null);
    }
}
