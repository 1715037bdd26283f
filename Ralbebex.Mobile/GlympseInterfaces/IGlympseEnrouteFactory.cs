/*
 * Declares a contract that creates an EnRoute manager from the Glympse library.
 */
using Glympse.EnRoute;

namespace Ralbebex.Mobile.GlympseInterfaces
{
    public interface IGlympseEnrouteFactory
    {
        GEnRouteManager CreateManager();
    }
}
