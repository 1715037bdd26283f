/*
 * Declares a callback signature that receives one IRoute and returns nothing.
 */
using Ralbebex.Mobile.Routing.Model.Interfaces;

namespace Ralbebex.Mobile.Routing.Model.Actions
{
   public delegate void RouteAction(IRoute route);
}
