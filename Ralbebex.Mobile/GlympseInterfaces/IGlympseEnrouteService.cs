/*
 * Declares a contract that exposes an EnRoute manager through a read-only property.
 */
using Glympse.EnRoute;

namespace Ralbebex.Mobile.GlympseInterfaces
{
    public interface IGlympseEnrouteService
    {
        GEnRouteManager Manager { get; }
    }
}
