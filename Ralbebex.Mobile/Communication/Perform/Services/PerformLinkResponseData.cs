/*
 * Carries the result of one PerformLink post: the response XML, plus a status code and
 * updated-table list that only SetErrorStatus assigns.
 */
using Ralbebex.Mobile.Communication.Perform.Link;
using Ralbebex.Mobile.Communication.Perform.Sync;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Communication.Perform.Services
{
    public class PerformLinkResponseData
    {
        public string XmlResp { get; set; }
        public AefStatusCode StatusCode { get; private set; }
        public List<UpdatedTable> UpdatedTables { get; private set; }

        public void SetErrorStatus(AefStatusCode statusCode, List<UpdatedTable> updatedTables = null)
        {
            StatusCode = statusCode;
            // A null list becomes an empty one, so after SetErrorStatus callers can iterate
            // UpdatedTables without a null check.
            UpdatedTables = updatedTables ?? new List<UpdatedTable>();
        }
    }
}
