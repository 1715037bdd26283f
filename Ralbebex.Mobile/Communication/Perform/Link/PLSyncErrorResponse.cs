/*
 * Error response with a numeric code, and with its type, description, server local time and
 * context all as strings. It also lists the tables that were updated. ServerLocalTime is kept as
 * text and is not parsed here.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralbebex.Mobile.Communication.Perform.Link
{
    public class PLSyncErrorResponse : PLResponse
    {
        public int                  ErrorCode { get; set; }
        public string               ErrorType { get; set; }
        public string               Description { get; set; }
        public string               ServerLocalTime { get; set; }
        public string               Context { get; set; }
        public List<UpdatedTable>   UpdatedTables { get; set; }
    }
}
