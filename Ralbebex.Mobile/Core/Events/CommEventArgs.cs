/*
 * Base event data holding an HTTP error status code, which is 0 until set.
 */
using System;

namespace Ralbebex.Mobile.Core.Events
{
    public class CommEventArgs: EventArgs
    {
        public int HttpErrorStatusCode { get; set; }
    }
}
