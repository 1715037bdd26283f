/*
 * Declares a callback signature that takes one IRoute and returns a bool.
 */
using Ralbebex.Mobile.Routing.Model.Interfaces;

namespace Ralbebex.Mobile.Routing.Model.Actions
{
   public delegate bool RouteFunction(IRoute route);
}
