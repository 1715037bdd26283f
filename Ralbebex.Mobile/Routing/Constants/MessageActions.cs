namespace Ralbebex.Mobile.Routing.Constants
{
    /// <summary>
    /// Action attribute values of a wireless stop message.
    /// </summary>
    public static class MessageActions
    {
        public const string Status = "Status";
    }
}
