/*
 * Event data with no members, so handlers learn only that the acknowledgement arrived.
 */
using System;

namespace Ralbebex.Mobile.Dvir.Events
{
    public class ReviewRecordUploadAckArgs : EventArgs
    {

    }
}
