using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Communication.Helpers;
using Ralbebex.Mobile.Communication.Perform.Sync;
using Ralbebex.Mobile.Routing.Messages;
using GARVEVEX.Foundation.Core.Utils;
using Unity;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    /// <summary>
    /// Class to assist with formatting a proper poll response during asynchronous communications.
    /// </summary>
    public class PollResponseBuilder
    {
        /// <summary>
        /// Configuration service (injected via the constructor)
        /// </summary>
        protected IConfiguration Config { get; set; }

        /// <summary>
        /// Constructor. Injects the container and extracts the configuration service.
        /// </summary>
        /// <param name="container"></param>
        public PollResponseBuilder(IUnityContainer container)
        {
            Config = container.Resolve<IConfiguration>();
        }

        /// <summary>
        /// Build the response body
        /// </summary>
        /// <param name="req"></param>
        /// <param name="statusCode"></param>
        /// <returns></returns>
        public string BuildResponse(PollRequest req, AefStatusCode statusCode)
        {
            PollResponse resp = new PollResponse();
            resp.Type = req.Cmd;
            // Timestamp is taken in UTC when the response is built.
            resp.TStamp = DateTimeUtil.UtcNowString();   //  UTC time
            resp.OrgId = Config.DeviceInfo.OrgId;
            if (statusCode == AefStatusCode.Success)
            {
                // Any status other than Success is reported as "1"; the exact code is not passed
                // on.
                resp.Res = WGlnCommHelper.RESP_OK;
            }
            else
            {
                resp.Res = 1.ToString();
            }

            // The serialized body is returned; this class does not send it.
            return WGlnCommHelper.SerializeBody<PollResponse>(resp);
        }
    }
}
