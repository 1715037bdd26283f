using Newtonsoft.Json;

namespace Ralbebex.Mobile.Communication.Rest.Messages
{
    /// <summary>
    /// Either Error is set or DvscResponse carries the result.
    /// </summary>
    public class AltDriverAuthenticationResponse
    {
        /// <summary>
        /// Error is null when the user have permission to see the tool.
        /// Otherwise it contains info about user or gruop that cannot see the applications
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Error { get; set; }
        /// <summary>
        /// The name is mapped to JSON as it stands.
        /// </summary>
        public AltResponse DvscResponse { get; set; }
    }
}
