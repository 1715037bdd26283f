/*
 * Builds the request messages that ask for asset lifecycle data and asset data by asset key. Each
 * request is stamped with the command as an integer string and with the device's organization id.
 */
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Dvir.Messages;
using Ralbebex.Mobile.Routing.MessageBuilders;
using Unity;

namespace Ralbebex.Mobile.Dvir.MessageBuilders
{
    public class InspectionFormRequestBuilder: RequestBuilder
    {
        public InspectionFormRequestBuilder(IUnityContainer container) : base(container)
        {
        }

        public InspectionFormRequest BuildAssetLifeCycleRequest(Commands command, string assetKey)
        {
            return new InspectionFormRequest()
            {
                Cmd = CommandsUtil.ToIntString(command),
                OrgId = DeviceInfo.OrgId,
                AssetKey = assetKey
            };
        }

        /// <summary>
        /// Produces the same fields as BuildAssetLifeCycleRequest, so only the command the caller
        /// passes tells the two requests apart.
        /// </summary>
        public InspectionFormRequest BuildAssetRequest(Commands command, string assetKey)
        {
            return new InspectionFormRequest()
            {
                Cmd = CommandsUtil.ToIntString(command),
                OrgId = DeviceInfo.OrgId,
                AssetKey = assetKey,
            };
        }
    }
}
