/*
 * Lets the user choose a signed piece-count change for one item and passes it on to the reason
 * page. AdjustOptions is built once, from the item's remaining or actual pieces and from the
 * purpose's overfulfil setting. Setting AdjustedValue refreshes PcsAdjusted, which shows the
 * result. AcceptAdjustment acts only in 2020 mode. It pushes an AdjustItemReasonPage that carries
 * the value, and on submit it returns to an item page once the stop has nothing pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;

using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;

using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.ViewModels;
using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Ui.Views;
using Ralbebex.Mobile.Ui.Views.Xaml;
using Ralbebex.Mobile.Ui.Models;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class AdjustItemViewModel : MlxViewModel
    {
        /// <summary>
        /// Together with MaxOverfulfill, clamps how many positive options are offered: the item's
        /// Pcs bounded to the range 10 to 50.
        /// </summary>
        public const int MinOverfulfill = 10;
        public const int MaxOverfulfill = 50;
        
        private List<int> _adjustOptions;
        private int _adjustedValue;

        public ItemTierModel ItemModel { get; set; }
        public AdjustItemViewModel(ItemTierModel itemModel)
        {
            ItemModel = itemModel;
            // avoid accidentally showing the item as selected
            itemModel.IsSelected = false;
        }
       
        public List<int> AdjustOptions
        {
            get
            {
                // Cached after the first read, so later changes to the item do not alter the list.
                if (_adjustOptions != null)
                    return _adjustOptions;

                _adjustOptions = LoadOptions();
                return _adjustOptions;
            }
        }

        public string PcsRemaining
        {
            get 
            {
                // Items with a final status count from ActualPcs, others from RemainingPcs.
                // PcsAdjusted uses the same base.
                if (ItemModel.Item.HasFinalStatus)
                    return ItemModel.Item.ActualPcs.ToString();

                return ItemModel.Item.RemainingPcs.ToString();
            }
        }

        public int AdjustedValue
        {
            get { return _adjustedValue; }
            set 
            {
                _adjustedValue = value;
                // PcsAdjusted is derived from this value, so its binding must be told to refresh.
                OnPropertyChanged("PcsAdjusted"); 
            }
        }

        public string PcsAdjusted
        {
            get 
            {
                // Example: RemainingPcs 8 with AdjustedValue -3 gives "5".
                if (ItemModel.Item.HasFinalStatus)
                    return (ItemModel.Item.ActualPcs + AdjustedValue).ToString();

                return (ItemModel.Item.RemainingPcs + AdjustedValue).ToString();
            }
        }
        private List<int> LoadOptions()
        {
            List<int> adjustOptions = new List<int>();

            if(ItemModel == null || ItemModel.Item == null)
            {
                return adjustOptions;
            }

            // Negative options run from minus the base up to -1, and 0 is never offered. Example:
            // RemainingPcs 4 gives -4, -3, -2, -1. Accepted items use ActualPcs as the base
            // instead, and a base of 0 gives no negatives.
            int start = -ItemModel.Item.RemainingPcs;

            if(ItemModel.Item.Status == RoutingStatus.Accepted)
                start = -ItemModel.Item.ActualPcs;


            if(start < 0)
            {
                for(int optionIndex = start; optionIndex < 0; optionIndex++)
                    adjustOptions.Add(optionIndex);
            }

            // Example: Pcs 5 gives max(5,10)=10, so options are 1 to 10; Pcs 80 is capped at 50.
            if(PurposeMap.GetById(ItemModel.Item.PurposeId).OverfulfillEnabled)
            {                
                int end = Math.Max(ItemModel.Item.Pcs, MinOverfulfill);
                end = Math.Min(end, MaxOverfulfill);

                for (int optionIndex = 1; optionIndex <= end; optionIndex++)
                    adjustOptions.Add(optionIndex);
            }

            return adjustOptions;
        }

        public void AcceptAdjustment()
        {
            // Outside 2020 mode this method does nothing.
            if (Config.Is2020Mode)
            {
                // A resulting count of 0 asks the reason page to submit on its own, but on a
                // reconcile stop the next check turns that back off.
                var autoSubmit = int.Parse(PcsAdjusted) == 0;
                var reasonPage = AdjustItemReasonPage.Resolve(Container, new List<Routing.Model.Models.Item>() { ItemModel.Item }, autoSubmit);
                if (reasonPage != null && Resolver.Resolve<IRoute>().SelectedStop.IsReconcileStop)
                {
                    reasonPage.AutoSubmit = false;
                }
                if (reasonPage != null)
                {
                    reasonPage.OnSubmit = () =>
                    {
                        Resolver.Resolve<GARVEVEX.Foundation.Core.Interfaces.IAppCenterReporterService>().TrackFeature(AppFeatures.FT_ADJUST_ITEM);
                        // Navigation happens only when the stop has no pending items, using the
                        // same page priority as GoBackToItemPage in the reason view model.
                        if (!ItemModel.Item.ParentStop.HasPendingItems)
                        {
                            if (Navigation.NavigationStack.Any(p => p is ItemListReviewPage))
                            {
                                Navigation.ReturnToPage<ItemListReviewPage>(true);
                            }
                            else if (Navigation.NavigationStack.Any(p => p is ItemCountView))
                            {
                                Navigation.ReturnToPage<ItemCountView>(true);
                            }
                            else
                            {
                                Navigation.ReturnToPage<ItemListPage>(true);
                            }
                        }
                    };
                    // Set before the push so the reason view model's Adjust branch applies this
                    // value.
                    reasonPage.ViewModel.AdjustedValue = AdjustedValue;
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await Navigation.PushAsync(reasonPage);
                    });
                }
            }
        }
    }
}
