namespace GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker
{
    /// <summary>
    /// Selects subscribers to drop by the full name of their type, e.g. "Ralbebex.Mobile.Payments".
    /// </summary>
    public class UnsubscribeInfo
    {
        public string SubscriberNamePrefix { get; set; }
    }
}
