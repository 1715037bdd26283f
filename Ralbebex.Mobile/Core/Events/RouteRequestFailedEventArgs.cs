/*
 * Route request failure data that adds a demo-error flag to the HTTP status code.
 */
namespace Ralbebex.Mobile.Core.Events
{
    public class RouteRequestFailedEventArgs: CommEventArgs
    {
        public bool IsDemoError { get; set; }
    }
}
