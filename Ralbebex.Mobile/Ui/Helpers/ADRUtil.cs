using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Ui.Core.Views;
using Ralbebex.Mobile.UiControls.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xamarin.Forms;
using Ralbebex.Mobile.Ui.UiElements;
using System.Globalization;

namespace Ralbebex.Mobile.Ui.Helpers
{
    static class ADRUtil
    {
        internal class ADRCategoryDict : Dictionary<string, (int points, double weight)> { }

        private static ILoggerService Logger { get; set; } = Resolver.Resolve<ILoggerService>();

        private static ADRCategoryDict ToADRCategoryDict(
            this IEnumerable<IGrouping<string, ADRItem>> groupings)
        {
            var result = new ADRCategoryDict();
            // Aggregate without seed needs at least one element per group, which GroupBy
            // guarantees. Result keeps insertion order, alphabetical by category, for display.
            groupings
                // order by ADR category (alphabetically)
                .OrderBy(g => g.Key)
                // sum up the points and weights in each category
                .ForEach(gp => result.Add(
                    gp.Key,
                    gp
                    .Select(ci => (ci.Points, ci.WeightKg))
                    .Aggregate((p1, p2) => (p1.Points + p2.Points, p1.WeightKg + p2.WeightKg))));
            return result;
        }

        /// <summary>
        /// Logs a warning for every item whose ADR info or ADR items have empty string properties.
        /// </summary>
        private static IEnumerable<Item> ValidateItems(this IEnumerable<Item> items)
        {
            var sb = new StringBuilder();

            bool appendEmptyProperties(object owner, StringBuilder builder)
            {
                // Reflection over readable string properties. Null and "" are both treated as
                // empty, and non-string properties are never checked.
                var emptyProperties = owner.GetType().GetProperties()
                    .Where(p => p.PropertyType == typeof(string) && p.CanRead)
                    .Where(pi => string.IsNullOrEmpty((string)pi.GetValue(owner)))
                    .Select(pi => pi.Name);

                if (emptyProperties.Any())
                {
                    builder.Append($", [{owner.GetType().Name}]:{string.Join(",", emptyProperties)}");
                    return true;
                }
                return false;
            }

            // Lazy iterator: warnings are logged only as the caller enumerates, and once per
            // enumeration.
            foreach (var itm in items)
            {
                // Prefix is appended for every item but only logged when something is empty.
                // sb.Clear below discards it otherwise.
                sb.Append($"Invalid ADR info for item: '{itm}'");
                // The non-short-circuit | and ToList make every ADR item report its empty
                // properties into sb even when the ADR info itself already did. Otherwise the
                // warning would be incomplete.
                if (appendEmptyProperties(itm.ADR, sb)
                    | itm.ADR.ADRItems.Select(adrItm => appendEmptyProperties(adrItm, sb)).ToList().Any(r => r))
                {
                    Logger.Warning(sb.ToString());
                }
                sb.Clear();
                yield return itm;
            }
        }

        /// <summary>
        /// Lazy map from start-depot items, keyed by "JobId~ItemId". A duplicate key throws on
        /// first access, and a missing key throws in GetReconcileItem.
        /// </summary>
        class ReconcileMap : Lazy<Dictionary<string, Item>>
        {
            internal static string GetItemKey(Item itm) => $"{itm.ParentJob.JobId}~{itm.ItemId}";

            public ReconcileMap() : base(() =>
                Resolver.Resolve<IRoute>().ServicedTrip.StartDepot.Items
                .ToDictionary(
                    itm => GetItemKey(itm),
                    itm => itm))
            {
            }

            internal Item GetReconcileItem(Item itm) => Value[GetItemKey(itm)];
        }

        abstract class DependencyMap : Lazy<Dictionary<string, List<Item>>>
        {
            /// <summary>
            /// Keyed by "JobId~ItemId" like ReconcileMap, so items with the same id on different
            /// jobs get an entry each. Built lazily on first Value access from the current route's
            /// stops.
            /// </summary>
            public DependencyMap(Func<Job, bool> matchJobType) : base(() =>
                Resolver.Resolve<IRoute>().ServicedTrip.Stops
                .SelectMany(s => s.Items)
                // 1) Find all items that have dependent items and that job is the given type of job (delivery/pickup)
                .Where(i => i.ParentJob.HasDependencies && matchJobType(i.ParentJob))
                .Select(i => (ReconcileMap.GetItemKey(i), i.ParentJob.DependentJobs
                    // 2) Find the dependent jobs not matching the given job type
                    .Where(j => !matchJobType(j))
                    // 3) From those jobs find the items that have the same item id as the dependent job.
                    .SelectMany(dp => dp.Items)
                    .Where(itm => itm.ItemId == i.ItemId)))
                .ToDictionary(t => t.Item1, t => t.Item2.ToList())
           )
            { }
        }

        class DeliveryDependencyMap : DependencyMap
        {
            public DeliveryDependencyMap() : base(j => j.IsDelivery) { }
        }

        class PickupDependencyMap : DependencyMap
        {
            public PickupDependencyMap() : base(j => j.IsPickup) { }
        }

        /// <summary>
        /// Checks if given delivery item is on the truck by checking the following rules:
        /// Single ended --> (reconcile disabled || is reconciled)
        /// Double ended/multitask order --> is undelivered AND all dependent items of this delivery item are completed
        /// </summary>
        /// <param name="itm">`Delivery` item to check whether it is currently on the truck or not</param>
        /// <param name="reconcileMap">A map that is used to retrieve reconcile items</param>
        /// <param name="dependencyMap">A map that is used to retrieve dependent delivery items</param>
        /// <returns>`true` if given item is on the truck `false` otherwise</returns>
        static bool IsDeliveryItemOnTruck(
            Item itm,
            ReconcileMap reconcileMap,
            DependencyMap dependencyMap)
        {
            // Helper methods to access different state information
            bool singleEnded(Item i) => !i.ParentJob.HasDependencies;
            bool isReconciledReconcileItem(Item i) => i.ParentStop.IsDepot && i.Status == RoutingStatus.COMPLETE;
            bool isUndelivered(Item i) => i.Status == RoutingStatus.PENDING || i.Status == RoutingStatus.MISSED;
            bool reconcileDisabled() => !Resolver.Resolve<IConfiguration>().BuildReconcileList;
            bool isDoubleEndedOrMultitaskOrder(Item i) => i.ParentJob.HasDependencies;
            var startDepot = Resolver.Resolve<IRoute>().ServicedTrip.StartDepot;
            // Reconcile items are only trusted once the start depot is started or completed.
            // Before that every customer-stop item reads as not reconciled. GetReconcileItem
            // throws if the item has no start-depot counterpart.
            bool isReconciled(Item i, ReconcileMap rMap) => startDepot?.IsStarted == true || startDepot?.Status == RoutingStatus.COMPLETE
                    ? rMap.GetReconcileItem(i).Status == RoutingStatus.COMPLETE
                    : false;
            // Uses the outer itm rather than the parameter i. Indexing throws KeyNotFoundException
            // when the item has no entry in the delivery dependency map.
            bool allDependenciesCompleted(Item i, DependencyMap dMap) =>
                dMap.Value[ReconcileMap.GetItemKey(itm)].All(di => di.Status == RoutingStatus.COMPLETE);

            // && binds tighter than ||, so this is (singleEnded && (reconciled at depot ||
            // undelivered customer item that is reconcile-disabled or reconciled)) || (has
            // dependencies && undelivered && all dependencies completed).
            return
                singleEnded(itm)
                && (isReconciledReconcileItem(itm)
                    || itm.ParentStop.IsCustomerStop
                    && isUndelivered(itm) && (reconcileDisabled() || isReconciled(itm, reconcileMap)))
                || isDoubleEndedOrMultitaskOrder(itm)
                && isUndelivered(itm)
                && allDependenciesCompleted(itm, dependencyMap);
        }

        /// <summary>
        /// Checks if given pickup item is on the truck by checking the following rules:
        /// Completed && NO dependencies
        /// Completed && dependent items included && all dependent items are undelivered
        /// </summary>
        /// <param name="itm">`Pickup` item that will be checked whether currently on the truck or not</param>
        /// <param name="pickupDependencyMap">A map that is used to retrieve dependent pickup items</param>
        /// <returns>`true` if given item is on the truck `false` otherwise</returns>
        static bool IsPickupItemOnTruck(Item itm, bool includeDependentItems, PickupDependencyMap pickupDependencyMap)
        {
            // Helper methods to access different state information
            bool isCompleted(Item i) => i.Status == RoutingStatus.COMPLETE;
            // Looks up the outer itm, not i. Throws KeyNotFoundException for an item missing
            // from the map, i.e. whose pickup job has no dependencies.
            bool isUndelivered(Item i, DependencyMap dMap) =>
                dMap.Value[ReconcileMap.GetItemKey(itm)]
                .All(di => di.Status == RoutingStatus.PENDING || di.Status == RoutingStatus.MISSED);

            // Pickup item counts only when completed. With dependencies it also needs
            // includeDependentItems (the stop flag) and every paired delivery item still
            // undelivered, so a trip view never counts dependent pickups.
            return isCompleted(itm) && (!itm.ParentJob.HasDependencies
                    || includeDependentItems && isUndelivered(itm, pickupDependencyMap));
        }

        static bool HasADRandIsOnTruck(
            Item i,
            ReconcileMap reconcileMap,
            DeliveryDependencyMap deliveryDependencyMap,
            PickupDependencyMap pickupDependencyMap,
            bool includeDependentItems)
            => i.HasADR && ((i.ParentJob.IsPickup
                    && IsPickupItemOnTruck(i, includeDependentItems, pickupDependencyMap))
                || (i.ParentJob.IsDelivery
                    && IsDeliveryItemOnTruck(i, reconcileMap, deliveryDependencyMap)));

        /// <summary>
        /// IsStop is forwarded as includeDependentItems, so dependent pickups only count in the
        /// single-stop view. Items with Null category are dropped after validation.
        /// </summary>
        static ADRCategoryDict GetADRSummaryInfo(
            IEnumerable<Item> items,
            ReconcileMap reconcileMap,
            DeliveryDependencyMap deliveryDependencyMap,
            PickupDependencyMap pickupDependencyMap,
            bool IsStop)
            => items
                .Where(i => HasADRandIsOnTruck(i, reconcileMap, deliveryDependencyMap, pickupDependencyMap, IsStop))
                .ValidateItems()
                .SelectMany(i => i.ADR.ADRItems)
                .Where(adrItem => adrItem.Category != 0)
                .GroupBy(adrItem => adrItem.Category.ToString())
                .ToADRCategoryDict();

        /// <summary>
        /// Duplicate declarations are kept, one line per item, sorted alphabetically.
        /// </summary>
        static List<string> GetDeclarations(
            IEnumerable<Item> items,
            ReconcileMap reconcileMap,
            DeliveryDependencyMap deliveryDependencyMap,
            PickupDependencyMap pickupDependencyMap,
            bool IsStop)
            => items
                .Where(i => HasADRandIsOnTruck(i, reconcileMap, deliveryDependencyMap, pickupDependencyMap, IsStop))
                .Select(i => i.ADR.Declaration)
                .Where(dcl => !string.IsNullOrEmpty(dcl))
                .OrderBy(dcl => dcl)
                .ToList();

        /// <summary>
        /// Picks the lexicographically smallest non-empty tunnel code among on-truck items as the
        /// strictest (B bars more tunnels than E). Falls back to "-" when none exist.
        /// </summary>
        static string GetTunnelCode(
            IEnumerable<Item> items,
            ReconcileMap reconcileMap,
            DeliveryDependencyMap deliveryDependencyMap,
            PickupDependencyMap pickupDependencyMap,
            bool IsStop)
            => items
                .Where(i => HasADRandIsOnTruck(i, reconcileMap, deliveryDependencyMap, pickupDependencyMap, IsStop))
                .Select(i => i.ADR.TunnelCode)
                .Where(tc => !string.IsNullOrEmpty(tc))
                .Distinct()
                .OrderBy(tc => tc)
                .FirstOrDefault() ?? "-";

        static int GetTotalPoints(ADRCategoryDict adrInfo)
            => adrInfo.Sum(kvp => kvp.Value.points);

        static double GetTotalWeight(ADRCategoryDict adrInfo)
            => adrInfo.Sum(kvp => kvp.Value.weight);

        private static string GetWeightNumFormat(ADRCategoryDict adrInfo)
        {
            // Counts decimals per non-integer weight from its invariant string, e.g. 12.25 gives
            // 2. The maximum over all categories drives the column format.
            var maxFractionalDigits =
                adrInfo
                    .Select(kvp => kvp.Value.weight)
                    .Where(wght => wght % 1 != 0) // filter out the integers
                    .Select(wght => wght.ToString(CultureInfo.InvariantCulture))
                    .Select(wght => wght.Substring(wght.IndexOf(CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator) + 1).Length);

            var format = string.Concat(Enumerable.Range(1, maxFractionalDigits.Any() ? maxFractionalDigits.Max() : 0).Select(i => "0"));

            // E.g. max 2 digits gives "0.00" using the current culture's separator. All-integer
            // weights give "", which formats as the default ToString.
            return format.Length > 0 ? "0" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + format : "";
        }
        #region ADR UI definitions

        internal static string ToAutomationId(string id)
            => $"ADR_{id}";

        internal static View BuildADRView(IRoute route) =>
            BuildADRView(route.ServicedTrip.Items, false);

        internal static View BuildADRView(Stop stop) =>
            BuildADRView(stop.Items, true);
        /// <summary>
        /// The three maps are created once here and shared by summary, tunnel code and
        /// declarations, so each Lazy map is built at most once per view.
        /// </summary>
        static View BuildADRView(List<Item> items, bool isStop = false)
        {
            var localization = Resolver.Resolve<ILocalizationService>();
            var reconcileMap = new ReconcileMap();
            var deliveryDependencyMap = new DeliveryDependencyMap();
            var pickupDependencyMap = new PickupDependencyMap();

            var adrInfo = GetADRSummaryInfo(
                items,
                reconcileMap,
                deliveryDependencyMap,
                pickupDependencyMap,
                isStop);

            // Disable UI representation when no items are on truck.
            if (!adrInfo.Any()) return null;

            Label createLabel(string text, TextAlignment align, string automationId, bool isBold) => new Label
            {
                Text = localization.GetString(text),
                HorizontalTextAlignment = align,
                FontAttributes = isBold ? FontAttributes.Bold : FontAttributes.None,
                BackgroundColor = Core.Extensions.ApplicationColorExtensions.GetDefaultBackgroundColor(Application.Current),
                AutomationId = automationId
            };

            ColumnDefinition CreateColumnDefinition(double width) => new ColumnDefinition { Width = new GridLength(width, GridUnitType.Star) };

            var adrGrid = new Grid()
            {
                RowSpacing = 0,
                ColumnDefinitions =
                {
                    CreateColumnDefinition(0.45),
                    CreateColumnDefinition(0.3),
                    CreateColumnDefinition(0.35)
                }
            };

            var rows = new List<(Label Category, Label Points, Label Weight)>
            {
                (createLabel("ADR_Category", TextAlignment.End, "", true),
                 createLabel("ADR_Points", TextAlignment.End, "", true),
                 createLabel("ADR_WeightKg", TextAlignment.End, "", true))
            };

            var format = GetWeightNumFormat(adrInfo);

            adrInfo.ForEach(kvp => rows.Add(
                (
                createLabel(
                    $"{localization.GetString("ADR_Category")} {kvp.Key}",
                    TextAlignment.End, "",
                    false),
                createLabel(
                    kvp.Value.points.ToString(),
                    TextAlignment.End,
                    ToAutomationId($"Category_{kvp.Key}_Points"),
                    false),
                createLabel(
                    kvp.Value.weight.ToString(format),
                    TextAlignment.End,
                    ToAutomationId($"Category_{kvp.Key}_Weight"),
                    false))
                ));

            rows.Add((
                createLabel("ADR_Total", TextAlignment.End, "", true),
                createLabel(GetTotalPoints(adrInfo).ToString(), TextAlignment.End, ToAutomationId("CategoryTotal_Points"), false),
                createLabel(GetTotalWeight(adrInfo).ToString(), TextAlignment.End, ToAutomationId("CategoryTotal_Weight"), false)
                ));
            // Empty separator row
            rows.Add((null, null, null));
            rows.Add((
                createLabel("ADR_TunnelCode", TextAlignment.End, "", true),
                createLabel(GetTunnelCode(items, reconcileMap, deliveryDependencyMap, pickupDependencyMap, isStop), TextAlignment.End, ToAutomationId("TunnelCode"), false),
                null
                ));

            // One RowDefinition per tuple, including the empty separator, so idx matches grid
            // rows.
            rows.ForEach(r => adrGrid.RowDefinitions.Add(new RowDefinition()));

            int idx = 0;

            foreach (var r in rows)
            {
                // Null labels leave that cell empty, which is how the separator row and the
                // weightless tunnel row are drawn.
                if (r.Category != null) adrGrid.Children.Add(r.Category, 0, idx);
                if (r.Points != null) adrGrid.Children.Add(r.Points, 1, idx);
                if (r.Weight != null) adrGrid.Children.Add(r.Weight, 2, idx);
                idx++;
            }

            var declarationListView = new VerticalStackLayout
            {
                Padding = new Thickness(1),
                BackgroundColor = Application.Current.GetResourceColor("OutlineColor")
            };

            GetDeclarations(
                items,
                reconcileMap,
                deliveryDependencyMap,
                pickupDependencyMap,
                isStop).ForEach(
                dcl => {
                    var dclLabel = createLabel(
                        dcl,
                        TextAlignment.Start,
                        "",
                        false);
                    dclLabel.Padding = new Thickness(5);
                    declarationListView.Children.Add(dclLabel);
                });

            return new VerticalStackLayout
            {
                Margin = new Thickness(10, 0),
                Children =
                {
                    createLabel("ADR_Items", TextAlignment.Center, "", true),
                    createLabel("ADR_OnVehicle", TextAlignment.Center, "", false),
                    new XSpacer(10),
                    adrGrid,
                    new XSpacer(10),
                    createLabel("ADR_Declarations", TextAlignment.Start, "", true),
                    declarationListView
                }
            };
        }
        #endregion
    }
}
