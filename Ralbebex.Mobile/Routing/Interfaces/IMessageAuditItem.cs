/*
 * Contract for an audited message item: key, time stamp and scanned flag.
 */
using System;

namespace Ralbebex.Mobile.Routing.Interfaces
{
    public interface IMessageAuditItem
    {
        string ItemKey { get; set; }
        DateTime TStamp { get; set; }
        bool IsScanned { get; set; }
    }
}
