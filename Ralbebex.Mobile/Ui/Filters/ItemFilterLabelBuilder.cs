/*
 * Turns item filter values into display labels, using localized strings, the current route's
 * pallets and the purpose map. The summary label starts with the status. In 2020 mode it adds the
 * pallet label unless all items are selected, then the purpose or category label, all joined by a
 * localized separator. Services and the route are resolved on first use and cached per builder
 * instance.
 */
using System.Text;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Ui.Enums;

namespace Ralbebex.Mobile.Ui.Filters
{
    public class ItemFilterLabelBuilder
    {
        #region Properties

        private ILocalizationService _localization;
        public ILocalizationService Localization => _localization ?? (_localization = Resolver.Resolve<ILocalizationService>());

        private IConfiguration _config;
        public IConfiguration Config => _config ?? (_config = Resolver.Resolve<IConfiguration>());

        private IRoute _route;
        public IRoute Route => _route ?? (_route = Resolver.Resolve<IRoute>());

        #endregion

        public string GetFilterSummaryLabel(ItemFilter filter)
        {
            var label = new StringBuilder();
            label.Append(GetStatusLabel(filter.Status));
            if (Config.Is2020Mode)
            {
                var sep = Localization.GetString("ItemFilter_Separator");
                // In 2020 mode with ALL_ITEMS the result is status, separator, purpose label; with
                // a pallet selected, the pallet key sits between them.
                if (filter.ItemOption != ItemFilter.ALL_ITEMS)
                {
                    label.Append(sep);
                    label.Append(GetItemOptionLabel(filter.ItemOption));
                }
                label.Append(sep);
                label.Append(GetPurposeLabel(filter.PurposeId));
            }
            return label.ToString();
        }

        public string GetStatusLabel(RoutingStatus status)
        {
            if (status == ItemFilter.ALL_STATUSES)
                return Localization.GetString("ItemFilter_AllStatuses");
            // Closed gets its own text only in 2020 mode; otherwise it uses the enum's localized
            // name like any other status.
            if ((status == RoutingStatus.Closed) && Config.Is2020Mode)
                return Localization.GetString("ItemFilter_Closed");
            return Localization.GetEnumString(status);
        }

        public string GetItemOptionLabel(string itemOption)
        {
            if (itemOption == ItemFilter.ALL_ITEMS)
                return Localization.GetString("ItemFilter_AllItems");
            return GetPalletLabel(itemOption);
        }

        public string GetPalletLabel(string palletId)
        {
            // Falls back to "???" when the serviced trip has no pallet with this id.
            return Route.ServicedTrip.GetPallet(palletId)?.PalletKey ?? "???";
        }

        public string GetPurposeLabel(string purposeId, bool alwaysPurpose = false)
        {
            // In category mode the id is treated as a category id, unless alwaysPurpose forces the
            // purpose name.
            if (Config.PurposeFilterByCategory && !alwaysPurpose)
            {
                return GetPurposeCategoryLabel(purposeId);
            }
            if (purposeId == ItemFilter.ALL_PURPOSES)
                return Localization.GetString("ItemFilter_AllPurposes");
            return PurposeMap.GetById(purposeId).Name;
        }

        private string GetPurposeCategoryLabel(string purposeId)
        {
            if (purposeId == ItemFilter.ALL_PURPOSES)
            {
                return Localization.GetString("ItemFilter_AllPurposeCategories");
            }
            // Only category ids 1, 2, 3 and 9999 show their code; any other category gets the
            // localized unknown text.
            SyncResponsePurposeCategory cat = PurposeMap.GetCategoryByCatId(purposeId);
            string catId = cat.PurposeCategoryId;
            switch (catId)
            {
                case "1":
                case "2":
                case "3":
                case "9999":
                    return cat.Code;

                default:
                    return Localization.GetString("Common_Unknown");
            }
        }
    }
}
