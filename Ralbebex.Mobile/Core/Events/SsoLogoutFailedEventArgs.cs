/*
 * SSO logout failure data that adds a timeout flag and a driver ID to the status code.
 */
namespace Ralbebex.Mobile.Core.Events
{
    public class SsoLogoutFailedEventArgs: CommEventArgs
    {
        public bool IsSsoTimeout { get; set; }

        public string DriverId { get; set; }
    }
}
