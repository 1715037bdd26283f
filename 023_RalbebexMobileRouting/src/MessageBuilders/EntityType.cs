namespace Ralbebex.Mobile.Routing.MessageBuilders
{
    /// <summary>
    /// Tells which level of the route, stop, job and item hierarchy a message is about.
    /// </summary>
    public enum EntityType
    {
        Route,
        Stop,
        Job,
        Item
    }
}
