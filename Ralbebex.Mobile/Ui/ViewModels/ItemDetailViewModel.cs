/*
 * Backs the detail screen for one item on a route: it exposes the item's stop and job, lets the
 * user edit the item's measures, and formats the distance from the device to the item's stop.
 * AddMeasuresClick checks the stop and item state, then either runs the confirmation flow or opens
 * a measure dialog whose entries go to ProcessMeasures. ProcessMeasures validates the entries and
 * shows the measure-change field data forms. It hands those forms a callback that saves the
 * measures and may change the item status, depending on configuration. The distance properties
 * pick a unit from configuration and switch to a smaller unit for short distances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.Enums;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Core.Interfaces;
using Ralbebex.Mobile.Core.Constants;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Ui.Models;
using Unity;
using Xamarin.Forms;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Ui.Filters;
using GARVEVEX.Foundation.Geolocation;
using GARVEVEX.Foundation.Geolocation.Interfaces;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class ItemDetailViewModel : DetailViewModelBase<ItemTierModel>
    {
        /// <summary>
        /// Key of the measure whose entry must parse as a whole number; ProcessMeasures matches it
        /// ignoring case.
        /// </summary>
        private const string QUANTITY = "quantity";

        /// <summary>
        /// Backing field for ItemStatusUtil, built on first use with this view model's Container
        /// and reused afterwards.
        /// </summary>
        private ItemStatusUtil itemStatusUtil;

        [Unity.Dependency]
        public IFieldDataUiService FieldDataService { get; set; }

        [Unity.Dependency]
        public IRoutingService Routing { get; set; }

        protected ItemStatusUtil ItemStatusUtil
        {
            get { return itemStatusUtil ?? (itemStatusUtil = new ItemStatusUtil(Container)); }
        }

        /// <summary>
        /// When true, measures can be edited even if the item's stop is not on site.
        /// </summary>
        private bool isLoadCart;

        private IRoute Route { get; set; }

        /// <summary>
        /// List view model that opened this detail; TotalItemsOnStop counts its Items.
        /// </summary>
        private ItemListBaseViewModel parentViewModel;

        /// <summary>
        /// Read through SelectedModel, so the constructor's assignment of SelectedModel must come
        /// first; DistanceToStop measures to this stop.
        /// </summary>
        public override Stop SelectedStop
        {
            get
            {
                return SelectedModel.Item.ParentStop;
            }
        }

        public override Job SelectedJob
        {
            get
            {
                return SelectedModel.Item.ParentJob;
            }
        }

        public ItemDetailViewModel(
            ItemTierModel selectedItem,
            IRoute route,
            ItemListBaseViewModel parent,
            bool IsLoadCart,
            int itemNumber)
        {
            SelectedModel = selectedItem;
            Route = route;
            this.parentViewModel = parent;
            isLoadCart = IsLoadCart;
            this.ItemNumber = itemNumber;
        }

        public int ItemNumber { get; private set; }

        public override string GetComment()
        {
            return SelectedModel.Comment;
        }

        /// <summary>
        /// Works from Route.SelectedItem rather than SelectedModel, so the route's selection must
        /// be the item shown here.
        /// </summary>
        internal void AddMeasuresClick()
        {
            // Editing opens only when the stop is on site or this is a load-cart view, and the
            // item is pending and has a parent job.
            if (Route.SelectedItem.ParentStop.Status == RoutingStatus.OnSite || isLoadCart)
            {
                if (Route.SelectedItem.Status == RoutingStatus.PENDING && Route.SelectedItem.ParentJob != null)
                {
                    // In 2020 mode the whole confirmation is handed to ItemStatusUtil, with the
                    // negated ManualPromptOnMeasure flag as its second argument; the model is
                    // refreshed in the completion callback.
                    if (Config.Is2020Mode)
                    {
                        ItemStatusUtil.ConfirmExpectedMeasure(Route.SelectedItem, !Route.SelectedItem.ManualPromptOnMeasure, () =>
                        {
                            SelectedModel.OnPropertiesChanged();
                        });
                        return;
                    }
                    else
                    {
                    // The dialog starts from the item's current measures, and the texts entered on
                    // OK go straight to ProcessMeasures.
                    var entryPage = new MeasureEntryDialog
                    {
                        Measures = Route.SelectedItem.Measures,
                        OnOk = texts =>
                                {
                                    ProcessMeasures(texts);
                                }
                    };
                    entryPage.Show();
                    return;
                }
            }
            }

            // Reached only when no edit flow started. Each failed condition raises its own alert,
            // so an off-site stop with a non-pending item shows both alerts.
            if (Route.SelectedItem.ParentStop.Status != RoutingStatus.OnSite)
            {
                Alert("Measures_YouAreNotAtThisStop", "Measures_CannotAdjustMeasures");
            }

            if (Route.SelectedItem.Status != RoutingStatus.PENDING)
            {
                Alert("Measures_TheItemIsNotPending", "Measures_CannotAdjustMeasures");
            }
        }

        protected void ProcessMeasures(List<string> texts)
        {
            //store current item measures
            var item = SelectedModel?.Item;
            var measures = item?.Measures;

            // Nullable result: null, which also comes from a missing item or measures via the
            // null-conditional chain, is reported as an entry error; false means nothing changed
            // and returns silently.
            var updates = measures?.UpdatesAreDifferent(texts);

            if (updates == null)
            {
                Alert("Common_DataEntryError", "Common_MeasuresTitle");
                return;
            }
            else if (updates == false)
            {
                return;
            }

            try
            {
                //We need to check if all the entries are valid like e.rge "Quantity" is an integer and other decimals
                //IsTextValid method confirms that integer value doesn't have decimal point and rest any number as a valid decimal
                string invalidData = null;
                // Entry i is checked against measure i. The quantity entry must pass
                // Int32.TryParse and every entry must pass Decimal.TryParse, both in the current
                // culture. For example, quantity "2.5" or any entry "abc" is rejected, and only
                // the first bad text is reported.
                for (int i = 0; i < measures.MeasureItems.Count; i++)
                {
                    if ((measures.MeasureItems[i].Key.Equals(QUANTITY, StringComparison.InvariantCultureIgnoreCase) &&
                         !Int32.TryParse(texts.ElementAt(i), out int temp)) || !Decimal.TryParse(texts.ElementAt(i), out decimal result))
                    {
                        invalidData = texts.ElementAt(i);
                        break;
                    }
                }

                if (invalidData != null)
                {
                    Alert(
                        Localization.Format("Common_DataEntryNotValidDataError", invalidData),
                        "Common_MeasuresTitle");
                    return;
                }
                

                // Resolved before the forms are shown so the callback below can save each updated
                // measure through it.
                var dbService = Container.Resolve<IDatabaseService>();

                // Reconcile items pass StopTypes.Unknown, so ParentJob is not read for the job
                // type here. The save happens only inside the callback handed to the forms
                // service.
                FieldDataService.ShowFieldDataForms("On_MeasureChange",
                    RouteLevel.Item,
                    item.IsReconcileItem
                        ? StopTypes.Unknown
                        : item.ParentJob.JobType,
                    item,
                    item.Id,
                    new System.Action(async () =>
                    {
                        measures.UpdateMeasures(texts, m => dbService.Update(m), item);
                        // For pickup jobs the changed measures are also carried over to dependent
                        // deliveries.
                        if (StopTypesUtil.IsPickup(item.ParentJob.JobType))
                        {
                            Routing.ChangeDependentDeliveryMeasuresForItem(item);
                        }
                        // The configured action decides the follow-up. Completed marks the item
                        // COMPLETE and Short marks it Short, both without a prompt and refreshing
                        // the model afterwards. Any other value only refreshes.
                        switch (Config.MeasureChangeAction)
                        {
                            case MeasureChangeAction.Completed:
                                await ItemStatusUtil.SetItemStatus(
                                    item,
                                    RoutingStatus.COMPLETE,
                                    ItemStatusUtil.CompleteOption.NoPrompt,
                                    () =>
                                    {
                                        SelectedModel.OnPropertiesChanged();
                                    });
                                break;

                            case MeasureChangeAction.Short:
                                await ItemStatusUtil.SetItemStatus(
                                    item,
                                    RoutingStatus.Short,
                                    ItemStatusUtil.CompleteOption.NoPrompt,
                                    () =>
                                    {
                                        SelectedModel.OnPropertiesChanged();
                                    });
                                break;

                            default:
                                SelectedModel.OnPropertiesChanged();
                                break;
                        }
                    }),
                    null,
                    item.ItemName,
                    false);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        public int TotalItemsOnStop
        {
            get
            {
                return parentViewModel.Items.Count;
            }
        }

        /// <summary>
        /// Unit comes from configuration; any setting other than Kilometers or Miles yields an
        /// empty string.
        /// </summary>
        internal string ProjectedDistance
        {
            get
            {
                if (Config.StopShowProjectedDistance == ShowProjectDistance.Kilometers)
                {
                    return ProjectedDistanceKM;
                }
                else if (Config.StopShowProjectedDistance == ShowProjectDistance.Miles)
                {
                    return ProjectedDistanceMiles;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        internal string ProjectedDistanceKM
        {
            get
            {
                double result = DistanceToStop(DistanceUnits.Kilometers);

                // A negative distance is treated as no value and shows nothing.
                if (result < 0)
                {
                    return string.Empty;
                }
                else if (result < 1)
                {
                    return ProjectedDistanceMeters;
                }
                else
                {
                    return Localization.Format("Common_DistanceUnitKiloMeters", Math.Round(result,2));
                }
            }
        }

        internal string ProjectedDistanceMeters
        {
            get
            {
                double result = DistanceToStop(DistanceUnits.Meters);

                if (result < 0)
                {
                    return string.Empty;
                }
                else
                {
                    return Localization.Format("DistanceUnit_Meter", Math.Round(result, 0));
                }
            }
        }

        internal string ProjectedDistanceMiles
        {
            get
            {
                double result = DistanceToStop(DistanceUnits.Miles);

                if (result < 0)
                {
                    return string.Empty;
                }
                else if (result < 0.1)
                {
                    return ProjectedDistanceFeet;
                }
                else
                {
                    return Localization.Format("Common_DistanceUnitMiles", Math.Round(result, 2));
                }
            }
        }

        internal string ProjectedDistanceFeet
        {
            get
            {
                double result = DistanceToStop(DistanceUnits.Feet);

                if (result < 0)
                {
                    return string.Empty;
                }
                else
                {
                    return Localization.Format("DistanceUnit_Feet", Math.Round(result, 0));
                }
            }
        }

        /// <summary>
        /// Each call resolves both services and reads a fresh position. A fallback to a smaller
        /// unit therefore queries the distance twice, and the two readings can differ.
        /// </summary>
        internal double DistanceToStop(DistanceUnits distanceUnits)
        {
            return Container.Resolve<IGeosenseService>().DistanceTo(SelectedStop, Container.Resolve<IPositionService>().GetPosition(), distanceUnits);
        }
    }
}
