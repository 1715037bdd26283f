/*
 * Two platform factories that bind Glympse objects to the Android application context, one
 * returning an EnRoute manager and one returning the Glympse core factory.
 */
using Android.App;
using Glympse.EnRoute.Android;

using Glympse.EnRoute;

using Ralbebex.Mobile.GlympseInterfaces;

namespace Ralbebex.Mobile.Android.Ui.Services
{
    class AndroidGlympseEnrouteFactory : IGlympseEnrouteFactory
    {
        public GEnRouteManager CreateManager()
        {
            return (new EnRouteFactory(Application.Context))?.createEnRouteManager();
        }
    }

    class AndroidGlympseFactory : IGlympseFactory
    {
        global::Glympse.GGlympseFactory IGlympseFactory.CreateFactory()
        {
            return new GlympseFactory(Application.Context);
        }
    }
}
