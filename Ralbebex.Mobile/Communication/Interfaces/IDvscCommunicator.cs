/*
 * A REST communicator that also exposes the server metadata from a sync response.
 */
using Ralbebex.Mobile.Core.Messages;

namespace Ralbebex.Mobile.Communication.Interfaces
{
    public interface IDvscCommunicator : IRestCommunicator
    {
        SyncResponseServerMetaDataBase MetaData { get; }
    }
}
