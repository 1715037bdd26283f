/*
 * Broker topic names. Publisher and subscriber attributes both cite these constants, so a topic
 * connects only where both sides use exactly the same string.
 */
namespace GARVEVEX.Foundation.Geolocation.Models
{
    public static class GeolocationConst
    {
        public const string LocationChangeEvent = "LocationChange";
        public const string ReportedLocationChange = "ReportedLocationChange";
        public const string StartGpsListeningEvent = "StartGpsListening";
        public const string StopGpsListeningEvent = "StopGpsListening";
        public const string GpsEnabledEvent = "GpsEnabled";
        public const string GpsDisabledEvent = "GpsDisabledEvent";
    }
}
