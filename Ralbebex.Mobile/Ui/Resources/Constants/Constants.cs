namespace Ralbebex.Mobile.Ui.Resources.Constants
{
    /// <summary>
    /// Names of the messages and broker events the trip pages exchange.
    /// </summary>
    public static class Constants
    {
        public static class Messages
        {
            public const string TripStartedMessage = "TripStarted";
        }

        public static class EventBrokerEvents
        {
            public const string TRIP_STARTING = "TripStarting";
        }
    }
}
