/*
 * The request body for uploading a reviewable record, serialized with Newtonsoft.Json.
 */
using System;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Util;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Routing.Messages;
using Newtonsoft.Json;

namespace Ralbebex.Mobile.Dvir.Messages
{
    /// <summary>
    /// The debugger steps over this type's members instead of into them.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    public class ReviewRecordUploadRequest : IRequest
    {
        /// <summary>
        /// Left out of the serialized JSON body.
        /// </summary>
        [JsonIgnore]
        public string Cmd { get; set; }

        /// <summary>
        /// Left out of the JSON when null.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public ReviewableRecord ReviewableRecord { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public GpsElement Gps { get; set; }

        /// <summary>
        /// Defaults to an empty string, so it is written as an empty value; setting it to null
        /// removes it from the JSON.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Error { get; set; } = String.Empty;
    }
}
