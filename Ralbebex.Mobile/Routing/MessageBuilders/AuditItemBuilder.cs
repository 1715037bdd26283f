using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Persistence.Entities;
using Ralbebex.Mobile.Routing.Constants;
using Ralbebex.Mobile.Routing.Messages;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.MessageBuilders
{
    /// <summary>
    /// Lists the unexpected items of a stop: the barcodes scanned on it that matched no item.
    /// </summary>
    public class AuditItemBuilder
    {
        public List<MessageAuditItem> BuildUnexpectedItemList(Stop stop)
        {
            var scans = Resolver.Resolve<IDatabaseService>().Query<BarcodeAuditEntity>(DbCommands.GetStopScansById, stop.Id);
            return scans.Where(s => s.Reason == ScanAuditReason.Bad)
                .Select(s => new MessageAuditItem { ItemKey = s.Value, TStamp = s.TStamp, IsScanned = s.Scanned })
                .ToList();
        }
    }
}
