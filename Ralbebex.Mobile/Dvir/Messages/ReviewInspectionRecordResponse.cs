/*
 * Holds a JSON reply with an error message and a reviewable record; each property is omitted from
 * the serialized JSON when it is null.
 */
using Ralbebex.Mobile.Dvir.Model.Models;
using Newtonsoft.Json;

namespace Ralbebex.Mobile.Dvir.Messages
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ReviewInspectionRecordResponse
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Error { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public ReviewableRecord ReviewableRecord { get; set; }
    }
}
