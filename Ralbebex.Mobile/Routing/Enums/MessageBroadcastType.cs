namespace Ralbebex.Mobile.Routing.Enums
{
    /// <summary>
    /// Wraps the enum so it is referenced as MessageBroadcastType.BroadcastType.
    /// </summary>
    public class MessageBroadcastType
    {
        /// <summary>
        /// The kinds of message broadcast, covering received stop status, payment and local status.
        /// </summary>
        public enum BroadcastType
        {
            ReceiveStopStatus,
            Payment,
            // A stop status sent on the device only, before the stop's forms.
            Local
        }

    }
}
