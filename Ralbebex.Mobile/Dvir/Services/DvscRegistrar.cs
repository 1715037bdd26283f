/*
 * Registers the DVSC services as singletons. DvscCommunicator is the default IDvscCommunicator,
 * and the channel and demo communicators are registered by name so it can resolve either one. The
 * alternate login service and the location service are registered too.
 */
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Rest.Services;
using Ralbebex.Mobile.Dvir.Interfaces;

namespace Ralbebex.Mobile.Dvir.Services
{
    public class DvscRegistrar
    {
        public static void RegisterServices()
        {
            Resolver.RegisterSingleton<IDvscCommunicator, DvscCommunicator>();
            Resolver.RegisterSingletonByName<IDvscCommunicator, DvscChannelCommunicator>();
            Resolver.RegisterSingletonByName<IDvscCommunicator, DvscDemoCommunicator>();
            Resolver.RegisterSingleton<IAlternateLoginService, DvscLoginService>();
            Resolver.RegisterSingleton<IDvscLocationService, DvscLocationService>();
        }
    }
}
