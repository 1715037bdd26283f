/*
 * Talks to the server over the REST channel named "DVSC", building on the shared REST base class
 * with the message queue entity type. It adds three things: the channel name, that channel's
 * server metadata looked up in the sync configuration, and a choice of which commands are sent as
 * JSON.
 */
using Ralbebex.Mobile.Communication.Demo;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Messages;
using Ralbebex.Mobile.Communication.Rest.Services;
using Ralbebex.Mobile.Communication.Services;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Persistence.Entities;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Dialogs.Interfaces;
using Unity;

namespace Ralbebex.Mobile.Dvir.Services
{
    public class DvscChannelCommunicator : RestConnectedCommunicatorBase<MessageQueueEntity>, IDvscCommunicator
    {

        /// <summary>
        /// MetaData uses this name to find this channel's entry in the server list.
        /// </summary>
        protected override string Channel => "DVSC";

        public DvscChannelCommunicator(IUnityContainer container, IDatabaseService dbService) : base(container, dbService)
        {

        } 

        /// <summary>
        /// Server metadata is the REST channel of this communicator's name ("DVSC") in the sync's
        /// server list.
        /// </summary>
        public override SyncResponseServerMetaDataBase MetaData => Config.ServerData.GetChannel(Channel);

        protected override bool IsJsonRequest(Commands cmd)
        {
            // Returns true for sending a reviewed inspection record and for the alternate login
            // and logout, and false for every other command, including ReviewInspectionRecord.
            return cmd == Commands.SendReviewedInspectionRecord || cmd == Commands.LoginAlt || cmd == Commands.LogoutAlt; 
        }


    }
}
