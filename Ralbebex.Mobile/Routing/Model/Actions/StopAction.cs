/*
 * Declares a callback signature that receives one Stop and returns nothing.
 */
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Model.Actions
{
   public delegate void StopAction(Stop stop);
}
