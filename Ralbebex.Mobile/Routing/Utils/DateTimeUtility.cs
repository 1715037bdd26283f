/*
 * Picks the timestamp to report for a message that carries field data. The routing service's last
 * user action time is preferred when the given stamp matches the field data stamp. That stored
 * time is cleared after every call.
 */
using GARVEVEX.Foundation.Core.UnityExt;
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Routing.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Routing.Messages;

namespace Ralbebex.Mobile.Routing.Utils
{
    public static class DateTimeUtility
    {
        public static string GetFieldDataTimeStamp(List<MessageFieldDatasElement> fieldData)
        {
            if (fieldData == null || !fieldData.Any())
            {
                return null;
            }

            // The result is the current UTC time, not a value taken from the field data. The list
            // only decides whether a stamp exists at all.
            return DateTimeUtil.UtcNowString();
        }

        public static (string fieldDataTimestamp, string FinalTimestamp) SetTStampFromFieldData(string tStamp,
            List<MessageFieldDatasElement> fdList)
        {
            var fieldDataTimestamp = GetFieldDataTimeStamp(fdList);
            // A null tStamp with a null or empty list also counts as equal, because both values
            // are null, so the last user action time is substituted.
            if (tStamp == fieldDataTimestamp)
            {
                var lastUserActionTimStamp =
                    Resolver.Resolve<IRoutingService>()
                        .LastUserActionTimeStamp;
                if (lastUserActionTimStamp != null)
                {
                    tStamp = lastUserActionTimStamp;
                }
            }

            // This is cleared on every call, whether or not it was used, so one stored action time
            // is applied at most once.
            Resolver.Resolve<IRoutingService>().LastUserActionTimeStamp = null;
            return (fieldDataTimestamp, tStamp);
        }
    }
}
