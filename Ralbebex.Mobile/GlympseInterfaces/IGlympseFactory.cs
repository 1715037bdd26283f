/*
 * Declares a contract producing the Glympse factory that LegacyGlympseService resolves when its
 * own is unset.
 */
namespace Ralbebex.Mobile.GlympseInterfaces
{
    public interface IGlympseFactory
    {
        Glympse.GGlympseFactory CreateFactory();
    }
}
