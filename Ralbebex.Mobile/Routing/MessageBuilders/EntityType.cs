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

    public static class EntityTypeUtil
    {
        /// <summary>
        /// The entity type's integer value as a string, e.g. "2" for Job.
        /// </summary>
        public static string ToIntString(this EntityType entityType)
        {
            return ((int)entityType).ToString();
        }
    }
}
