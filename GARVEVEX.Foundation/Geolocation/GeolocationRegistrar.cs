/*
 * Registers PositionService with Resolver as the single shared implementation of IPositionService,
 * so every later resolve gets one instance.
 */
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Geolocation.Interfaces;
using GARVEVEX.Foundation.Geolocation.Services;

namespace GARVEVEX.Foundation.Geolocation
{
    public class GeolocationRegistrar
    {
        public static void RegisterServices()
        {
            Resolver.RegisterSingleton<IPositionService, PositionService>();
        }
    }
}
