/*
 * JSON model for a country entry. IndexName is the upper-cased first letter of the name, for
 * example "france" gives "F", or empty when the name is null or whitespace.
 */
using Newtonsoft.Json;

namespace Ralbebex.Mobile.Ui.Entities
{
    public class CountryInfo
    {
        [JsonProperty("code")]
        public string  CountryCode { get; set; }
        [JsonProperty("name")]
        public  string CountryName { get; set; }
        [JsonProperty("dial")]
        public string DialingCode { get; set; }

        public string IndexName
        {
            get
            {
                return !string.IsNullOrWhiteSpace(CountryName) ? CountryName[0].ToString().ToUpper() : string.Empty;
            }
        }
    }
}
