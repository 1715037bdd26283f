/*
 * Declares a callback signature that takes one Stop and returns a bool.
 */
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Model.Actions
{
   public delegate bool StopFunction(Stop stop);
}
