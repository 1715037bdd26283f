/*
 * Declares a callback signature that receives one Item and returns nothing.
 */
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Model.Actions
{
   public delegate void ItemAction(Item item);
}
