namespace Ralbebex.Mobile.Routing.Constants
{
    /// <summary>
    /// LCode values: the level of the route an element belongs to, as RouteLevel writes them.
    /// </summary>
    public static class LogicalCode
    {
        public const string Stop = "1";
        public const string Job = "2";
        public const string Item = "3";
    }
}
