/*
 * Indexes order item records that have no item id by their order id and line number, so an
 * incoming job and item can be matched back to an existing record.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Communication.Perform.Records;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.Helpers;

namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    internal class OrderItemDictionary
    {
        Dictionary<string, OrderItemRecord> oiDict = new Dictionary<string, OrderItemRecord>();

        internal void AddOrderItem( OrderItemRecord oi )
        {
            if ( oi.orderItemId == 0 )
            {
                try
                {
                    // Dictionary.Add throws on a repeated key and the empty catch ignores it, so
                    // the first record added for each key is the one kept.
                    oiDict.Add( BuildKey( oi.orderId.ToString(), oi.lineNumber ), oi );
                }
                catch
                {
                }
            }
        }

        internal OrderItemRecord GetOrderItem(MessageJobElement job, MessageItemElement item )
        {
            OrderItemRecord oi = null;
            // A match needs job.JobId to equal the text of the stored integer order id: "42"
            // matches, but "042" does not.
            oiDict.TryGetValue(BuildKey(job.JobId, item.Key), out oi );
            return oi;
        }

        internal string BuildKey( string jobId, string linenumber )
        {
            return jobId + "~" + linenumber;
        }

        internal void Clear()
        {
            oiDict.Clear();
        }
    }
}
