/*
 * Turns one received text message into the serialized response body that TextMessageHelper
 * publishes. The driver and organization ids come from the resolved IConfiguration, and the
 * timestamp is the current UTC time as a string.
 */
using Ralbebex.Mobile.Communication.Helpers;
using Ralbebex.Mobile.Communication.Messages;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Core.Interfaces;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    class TextMessageResponseBuilder
    {
        public string BuildResponse(string message, string subject, string senderId, string senderName, string messageKey)
        {
            var response = new TextMessageResponse();

            var localConfig = Resolver.Resolve<IConfiguration>();

            // The one messageKey argument fills MessageKey, MessageId and wGlnGuid alike.
            response.MlText = new MLTextElement
            {
                TStamp = DateTimeUtil.UtcNowString(),
                DriverKey = localConfig.DeviceInfo.DriverId,
                OrgId = localConfig.DeviceInfo.OrgId,
                Subject = subject,
                Body = message,
                SenderId = senderId,
                SenderName = senderName,
                MessageKey = messageKey,
                MessageId = messageKey,
                wGlnGuid = messageKey,
            };

            return WGlnCommHelper.SerializeBody(response);
        }
    }
}
