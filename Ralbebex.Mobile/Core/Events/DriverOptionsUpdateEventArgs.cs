/*
 * Event data carrying a SyncResponseUser in User, which is null until set.
 */
using Ralbebex.Mobile.Core.Messages;

namespace Ralbebex.Mobile.Core.Events
{
    public class DriverOptionsUpdateEventArgs: System.EventArgs
    {
        public SyncResponseUser User { get; set; }
    }
}
