/*
 * SSO password data that adds driver ID, auth URL and password strings to the HTTP status code.
 */
namespace Ralbebex.Mobile.Core.Events
{
    public class SsoPasswordEventArgs : CommEventArgs
    {
        public string DriverId { get; set; }

        public string AuthUrl { get; set; }

        public string Password { get; set; }
    }
}
