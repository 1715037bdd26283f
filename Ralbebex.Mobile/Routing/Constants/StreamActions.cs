namespace Ralbebex.Mobile.Routing.Constants
{
    /// <summary>
    /// Action attribute values: a delay starts or stops, an item is added.
    /// </summary>
    public static class StreamActions
    {
        public const string Add = "Add";
        public const string Start = "Start";
        public const string Stop = "Stop";
    }
}
