/*
 * Supplies the routing statuses a filter offers and, for each, a count already formatted as a
 * string.
 */
using Ralbebex.Mobile.Routing.Model.Enums;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Ui.Filters
{
    public interface StatusFilterDataProvider
    {
        List<RoutingStatus> GetStatusOptions ();

        string GetStatusOptionCount (RoutingStatus status);
    }
}
