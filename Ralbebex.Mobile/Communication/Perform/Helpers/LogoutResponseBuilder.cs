/*
 * Builds the reply to a logout request and returns it as the string from
 * WGlnCommHelper.SerializeBody. The reply echoes the request's command as its type and carries the
 * current UTC timestamp and an OK result. Organization and group ids come from the configuration,
 * which the constructor resolves once.
 */
using System;
using GARVEVEX.Foundation.Core.Utils;
using Unity;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Communication.Messages;
using Ralbebex.Mobile.Communication.Helpers;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    public class LogoutResponseBuilder
    {
        protected IConfiguration Config { get; set; }

        public LogoutResponseBuilder(IUnityContainer container)
        {
            Config = container.Resolve<IConfiguration>();
        }

        public string BuildResponse( LogoutRequest req )
        {
            LogoutResponse rsp = new LogoutResponse()
            {
                Type = req.Cmd,
                TStamp = DateTimeUtil.UtcNowString(),
                Res = WGlnCommHelper.RESP_OK,
                OrgId = Config.DeviceInfo.OrgId,
                GroupId = Config.DeviceInfo.GroupId
            };
            return WGlnCommHelper.SerializeBody( rsp );
        }
    }
}
