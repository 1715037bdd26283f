/*
 * Carries the text that the VIN sync service sends as a Geotab request.
 */
namespace Ralbebex.Mobile.Communication.Rest.Services
{
    public class GeotabVinRequest
    {
        public string RequestBody { get; set; }
    }
}
