namespace Ralbebex.Mobile.Routing.Model.Enums
{
    /// <summary>
    /// Stop outcomes that the route merge compares with a stop's RoutingStatus.
    /// </summary>
    public enum RouteStatus
    {
        /// <summary>Undelivered, with piece records kept for the stop.</summary>
        UndeliveredWithPieceRecords = (int)RoutingStatus.Undelivered
    }
}
