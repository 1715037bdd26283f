namespace Ralbebex.Mobile.Routing.Enums
{
    /// <summary>
    /// Wraps the enum so it is referenced as MessageBroadcastType.BroadcastType.
    /// </summary>
    public class MessageBroadcastType
    {
        /// <summary>
        /// The kinds of message broadcast, covering received stop status and payment.
        /// </summary>
        public enum BroadcastType
        {
            ReceiveStopStatus,
            Payment
        }

    }
}
