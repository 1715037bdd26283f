using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Enums;
using Newtonsoft.Json;

namespace Ralbebex.Mobile.Communication.Rest.Messages
{
    /// <summary>
    /// Driver authentication result; values arrive as strings, and only Res is converted to an
    /// enum.
    /// </summary>
    public class AltResponse
    {
        /// <summary>
        /// Result code.  ALL is the only Ok response.
        /// </summary>
        [JsonConverter(typeof(NullableStringEnumConvertor))]
        public WirelessResponseCodes Res { get; set; }
        /// <summary>
        /// Driver GroupName
        /// </summary>
        public string GroupName { get; set; }
        /// <summary>
        /// Driver name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Group name
        /// </summary>
        public string OrgName { get; set; }
        /// <summary>
        /// Timestamp
        /// </summary>
        public string TStamp { get; set; }
        /// <summary>
        /// Version
        /// </summary>
        public string Ver { get; set; }
        /// <summary>
        /// Application Mode
        /// </summary>
        public string AppMode { get; set; }
    }
}
