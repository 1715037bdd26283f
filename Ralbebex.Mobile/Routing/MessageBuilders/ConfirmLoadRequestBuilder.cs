using System;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Routing.Messages;

namespace Ralbebex.Mobile.Routing.MessageBuilders
{
    /// <summary>
    /// Builds the confirm-load message: when the load was confirmed and how many items were and
    /// were not confirmed.
    /// </summary>
    public class ConfirmLoadRequestBuilder
    {
        public ConfirmLoadRequest BuildRequest(DateTime confirmLoadTime, int successfully, int unsuccessfully)
        {
            return new ConfirmLoadRequest
            {
                TStamp = DateTimeUtil.ToValidwGLNDateTimeStr(confirmLoadTime),
                Successfully = successfully.ToString(),
                Unsuccessfully = unsuccessfully.ToString()
            };
        }
    }
}
