/*
 * Route request timeout data with one flag, RouteExists, which is false until set.
 */
using System;

namespace Ralbebex.Mobile.Core.Events
{
    public class RouteRequestTimeOutArgs: EventArgs
    {
        public bool RouteExists { get; set; }
    }
}
