/*
 * Classifies StopTypes values: deliveries and pickups each include their COMPLEX variant, and a
 * break is any of BREAK, LUNCH, FUEL, SLEEP, PERSONAL or BUSINESS. The tests are independent, so a
 * value may match none of them.
 */
using System;

namespace Ralbebex.Mobile.Routing.Model.Enums
{
   public static class StopTypesUtil
   {
      public static bool IsDelivery(this StopTypes cmd)
      {
         return (cmd == StopTypes.DELIVERY) || (cmd == StopTypes.DELIVERYCOMPLEX);
      }

      public static bool IsPickup(this StopTypes cmd)
      {
         return (cmd == StopTypes.PICKUP) || (cmd == StopTypes.PICKUPCOMPLEX);
      }

      /// <summary>
      /// Writes the underlying integer value as a string, not the member name.
      /// </summary>
      public static string ToIntString(this StopTypes stopTypes)
      {
         return Convert.ToString((int)stopTypes);
      }

      public static bool IsBreak(this StopTypes stopTypes)
      {
         return (stopTypes == StopTypes.BREAK) ||
                (stopTypes == StopTypes.LUNCH) ||
                (stopTypes == StopTypes.FUEL) ||
                (stopTypes == StopTypes.SLEEP) ||
                (stopTypes == StopTypes.PERSONAL) ||
                (stopTypes == StopTypes.BUSINESS);
      }
   }
}
