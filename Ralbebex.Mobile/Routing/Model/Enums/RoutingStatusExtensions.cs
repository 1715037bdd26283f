/*
 * Groups RoutingStatus values into yes/no tests: pending covers PENDING and NEW, missed covers
 * MISSED and MISSWITHOUTATTEMPT, and transferred covers only TRANSFERRED. NotPending is the exact
 * negation of IsPending, so every other status, including MISSED, counts as not pending.
 */
namespace Ralbebex.Mobile.Routing.Model.Enums
{
   public static class RoutingStatusExtensions
   {
      public static bool IsPending(this RoutingStatus status)
      {
         return (status == RoutingStatus.PENDING) || (status == RoutingStatus.NEW);
      }

      public static bool NotPending(this RoutingStatus status)
      {
         return !status.IsPending();
      }

      public static bool IsMissed(this RoutingStatus status)
      {
         return (status == RoutingStatus.MISSED) || (status == RoutingStatus.MISSWITHOUTATTEMPT);
      }

      public static bool IsTransferred(this RoutingStatus status)
      {
         return (status == RoutingStatus.TRANSFERRED);
      }
   }
}
