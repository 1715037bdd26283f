/*
 * Declares a callback signature that receives one Job and returns nothing.
 */
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Model.Actions
{
   public delegate void JobAction(Job job);
}
