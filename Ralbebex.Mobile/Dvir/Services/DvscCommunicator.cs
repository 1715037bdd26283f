/*
 * Acts as the default IDvscCommunicator, supplying the names of the channel and demo communicators
 * to its base class. It resolves them from the container under those names and forwards MetaData
 * to whichever one is current.
 */
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Rest.Services;
using Ralbebex.Mobile.Core.Messages;
using GARVEVEX.Foundation.Core.UnityExt;
using Unity;

namespace Ralbebex.Mobile.Dvir.Services
{
	/// <summary>
	/// object encapsulates the logic for either a demo or channel communicator
	/// </summary>
	public class DvscCommunicator : RestCommunicatorBase, IDvscCommunicator
	{
		protected override string RestCommunicatorName => "DvscChannelCommunicator";

		protected override string RestDemoCommunicatorName => "DvscDemoCommunicator";

		/// <summary>
		/// The cast holds because ResolveComm only returns IDvscCommunicator instances; in demo
		/// mode the result is null.
		/// </summary>
		public SyncResponseServerMetaDataBase MetaData => ((IDvscCommunicator)Communicator).MetaData;

        protected override IRestCommunicator ResolveComm(string name)
        {
            Logger.Information($"Resolve {name}");
            return Container.Resolve<IDvscCommunicator>(name);
        }
    }
}
