namespace Ralbebex.Mobile.Routing.Model.Enums
{
   /// <summary>
   /// The names callers give to the statuses of items; an item's Status is a RoutingStatus.
   /// </summary>
   public static class ItemStatus
   {
      public const RoutingStatus COMPLETE = RoutingStatus.COMPLETE;
      public const RoutingStatus SKIPPED = RoutingStatus.SKIP;
      public const RoutingStatus COLLECTED_AS_LOOSE = RoutingStatus.COLLECTED_AS_LOOSE;
   }
}
