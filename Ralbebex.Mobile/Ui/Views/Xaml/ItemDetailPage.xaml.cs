/*
 * Builds the detail view for one item or pallet on a stop as a stack of optional sections, and
 * hands DetailViewBase what it asks for through overrides. The constructor picks the title by
 * whether the selected item is a PalletSurrogate, and the pallet summary section uses the same
 * test. Each private builder reads the view model and returns either a finished view or null when
 * its data is absent or Config turns it off. Builders inherited from the base class, such as the
 * stop, phone and time grids, sit beside the item-specific ones in BuildDetailSections.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.Ui.ViewModels;
using Unity;
using Ralbebex.Mobile.Ui.Helpers;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using static GARVEVEX.Foundation.Ui.Controls.CSharpControls.MultiSectionDataGrid;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using System.ComponentModel;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Routing.Model;

namespace Ralbebex.Mobile.Ui.Views.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemDetailPage : DetailViewBase
    {
        /// <summary>
        /// Typed view of the base class's XViewModel. The cast holds because the constructor passes
        /// an ItemDetailViewModel to base.
        /// </summary>
        public ItemDetailViewModel ViewModel => (ItemDetailViewModel)XViewModel;

        public ItemDetailPage(ItemDetailViewModel viewModel) : base(viewModel)
        {
            // The null-conditional chain means a missing view model, selection or item falls back
            // to the item heading rather than the pallet heading.
            Title = Localization.GetString(ViewModel?.SelectedModel?.Item is PalletSurrogate ? "PalletDetail_Heading" : "ItemDetail_Heading");
            BuildDetailPageToolbar();
        }

        protected override IEnumerable<View> BuildDetailSections()
        {
            // Array order sets the order of sections on the page: the pallet summary comes first
            // and job info last. Several builders return null when their section does not apply,
            // so entries here can be null.
            return new[]
            {
           BuildPalletSummaryGrid(),
           BuildCommentGrid(),
           BuildAdjustmentGrid(),
           BuildConfigurableRowGrid(),
           BuildMeasuresListView(),
           BuildStopInfoGrid(),
           BuildPhoneNumberGrid(),
           BuildProjectedDistanceGrid(),
           BuildTimeInfoGrid(),
           BuildDependencyGrid(),
           BuildJobInfoGrid()
            };
        }

        protected override PageInfoBar BuildInfoBar()
        {
            // The left label shows this item's position out of the stop's total through a format
            // key. The right label is left empty.
            var item = new PageInfoBar
            {
                LeftLabelText = Localization.Format("ItemCarouselPage_ItemNumber", ViewModel.ItemNumber, ViewModel.TotalItemsOnStop),
                RightLabelText = string.Empty
            };
            return item;
        }

        protected override PageButtonBar BuildButtonBar()
        {
            var bar = new PageButtonBar();
            // Only one button is added, and it returns to the list view.
            bar.AddButton("Common_List", "List.png", BackToListView);
            return bar;
        }

        private View BuildMeasuresListView()
        {
            var tierModel = ViewModel.SelectedModel;
            var item = tierModel?.Item;
            // Comparing with true means a null selection, a null item or a false flag all skip the
            // section.
            if (item?.HasMeasures != true)
            {
                return null;
            }

            // The heading is tappable when Is2020Mode is false, or when it is true and the item
            // asks for a manual prompt on measures. For example, Is2020Mode true with
            // ManualPromptOnMeasure false gives a plain label.
            var showAddMeasures = (Config.Is2020Mode == true  && item.ManualPromptOnMeasure == true) || Config.Is2020Mode == false;
            // Either type is styled through the Label casts below, so the text, weight, size and
            // AutomationId match whichever one is chosen.
            View measuresSectionLabel = showAddMeasures ? new LinkLabel() : new Label();
            (measuresSectionLabel as Label).Text = Localization.GetString("StopCarouselPage_MeasuresHeader");
            (measuresSectionLabel as Label).FontAttributes = FontAttributes.Bold;
            (measuresSectionLabel as Label).HorizontalOptions = LayoutOptions.Start;
            (measuresSectionLabel as Label).FontSize = LabelTextSize;
            (measuresSectionLabel as Label).AutomationId = "Detail_Measures_Heading";
            // Only the LinkLabel gets a tap action, and that action calls the view model to add
            // measures.
            if (showAddMeasures)
            {
                ((measuresSectionLabel as LinkLabel))?.AddOnTapAction(
                    () =>
                    {
                        ViewModel.AddMeasuresClick();
                    });
            }

            // The static size is set before the template is created so that every
            // MeasureItemListCell uses this page's text size.
            MeasureItemListCell.LabelTextSize = LabelTextSize;
            ListView measuresListView = new ListView();
            measuresListView.ItemTemplate = new DataTemplate(typeof(MeasureItemListCell));
            measuresListView.HasUnevenRows = true;
            measuresListView.SeparatorVisibility = SeparatorVisibility.None;
            measuresListView.HorizontalOptions = LayoutOptions.StartAndExpand;
            measuresListView.VerticalOptions = LayoutOptions.StartAndExpand;
            // Height is fixed from the row count rather than measured. With LabelTextSize 14 and 3
            // measures, (5 + 14) * 3 = 57.
            measuresListView.HeightRequest = (5 + LabelTextSize) * tierModel.MeasuresList.Count;
            // Items bind to MeasuresList on the tier model, which is set as the BindingContext on
            // the next line.
            measuresListView.SetBinding(ListView.ItemsSourceProperty, "MeasuresList");
            measuresListView.BindingContext = tierModel;

            // The heading and the list are stacked with no spacing. The right and bottom padding
            // separate this section from its neighbours.
            var measuresLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 20, 10),
            };
            measuresLayout.Children.Add(measuresSectionLabel);
            measuresLayout.Children.Add(measuresListView);
            return measuresLayout;
        }

        private View BuildProjectedDistanceGrid()
        {
            // A Config value of No hides the section outright, before the view model is asked for
            // a distance.
            if (Config.StopShowProjectedDistance == ShowProjectDistance.No)
            {
                return null;
            }
            var projectedDistance = ViewModel.ProjectedDistance;
            // A null or empty distance string also hides the section.
            if (string.IsNullOrEmpty(projectedDistance))
            {
                return null;
            }
            // DataLocalizationFilter is set to null here, as in the other grids whose data rows
            // carry raw values such as this distance.
            var distanceGrid = new DetailGrid
            {
                TextSize = LabelTextSize,
                DataLocalizationFilter = null
            };
            distanceGrid.SetAutomationId(distanceGrid.AddHeaderRow("StopCarouselPage_ProjectedDistanceHeader"), "Detail_ProjectedDistance_Heading");
            distanceGrid.SetAutomationId(distanceGrid.AddDataRow(projectedDistance), "Detail_ProjectedDistance");
            return distanceGrid;
        }

        private View BuildDependencyGrid()
        {
            // Any exception raised while building is swallowed, including one from a null stop or
            // from the route lookup, and the section is left out by returning null.
            try
            {
                var selectedStop = ViewModel?.SelectedStop;
                // The section needs a stop that has both dependent stops and jobs.
                if (selectedStop.HasDependentStops && selectedStop.HasJobs)
                {
                    // IRoute is resolved from the container at build time to fetch the dependency
                    // info for the selected stop.
                    var r = Container.Resolve<IRoute>();
                    var depInfoList = r.getStopDependency(selectedStop);

                    DetailGrid depGrid = new DetailGrid
                    {
                        TextSize = LabelTextSize
                    };

                    // Each dependency entry adds a header with its delivery or pickup label and
                    // its job and item counts. It then adds a row naming the relation, followed by
                    // two rows for each counterpart stop.
                    foreach (var depInfo in depInfoList)
                    {
                        var isDelivery = depInfo.delivery;
                        var depHeading = isDelivery ? Localization.GetString("Common_Delivery") : Localization.GetString("Common_Pickup");
                        var depHeadingJobText = Localization.GetString("ItemCountSummary_JobLabel");
                        var depHeadingItemText = Localization.GetString("Common_Items");

                        depGrid.SetAutomationId(depGrid.AddHeaderRow(Localization.Format("StopCarouselPage_DependencyHeader", depHeading, depHeadingJobText, depInfo.jobCount, depHeadingItemText, depInfo.itemCount)), "Detail_Dependency_Heading");
                        var surroundHeading = isDelivery ? Localization.GetString("StopDetail_DeliverFrom") : Localization.GetString("StopDetail_PickupFor");
                        depGrid.SetAutomationId(depGrid.AddDataRow(surroundHeading), "Detail_Dependency_Counterparts_Heading");
                        foreach (var stopInfo in depInfo.depStopInfo)
                        {
                            // The counterpart item count sums items across all of that stop's
                            // jobs. For example, jobs with 2 and 3 items give 5.
                            var dependentItemCount = 0;
                            foreach (var job in stopInfo.jobList)
                            {
                                dependentItemCount += job.Items.Count;
                            }
                            var statusLabel = Localization.GetString("Common_Status");
                            var stopLabel = Localization.GetString("RouteDetail_Stops");

                            // The stop name passes through Decrypter.Decrypt before formatting and
                            // is cut off at the tail when it does not fit.
                            var labelStopName = new Label
                            {
                                FormattedText = Localization.Format("StopCarouselPage_DependencyStopName", stopLabel, Decrypter.Decrypt(stopInfo.stopName)),
                                LineBreakMode = LineBreakMode.TailTruncation,
                                HorizontalOptions = LayoutOptions.Start,
                                AutomationId = "Detail_Dependency_Counterparts_Stop_StopName"
                            };
                            depGrid.AddDataRow(labelStopName);
                            var dependentStopStatus = stopInfo.stopStatus;
                            // The status text is looked up by appending the stop's status to the
                            // RoutingStatus_ key prefix.
                            depGrid.SetAutomationId(depGrid.AddDataRow(Localization.Format("StopCarouselPage_DependencyStopInfo", statusLabel, Localization.GetString("RoutingStatus_" + dependentStopStatus), depHeadingJobText, stopInfo.jobList.Count.ToString(), depHeadingItemText, dependentItemCount)), "Detail_Dependency_Counterparts_Stop_Info");

                        }
                    }
                    return depGrid;
                }
            }
            catch
            {

            }
            return null;
        }


        private View BuildAdjustmentGrid()
        {
            var selectedItem = ViewModel?.SelectedModel?.Item;
            // The section appears only when the selected item reports adjustments. A null chain
            // counts as none.
            if (selectedItem?.HasAdjustments == true)
            {
                var adjustments = selectedItem.Adjustments.AdjustmentList;
                DetailGrid adjustmentGrid = new DetailGrid
                {
                    TextSize = LabelTextSize,
                    DataLocalizationFilter = null
                };
                adjustmentGrid.SetAutomationId(adjustmentGrid.AddHeaderRow("ItemCarouselPage_AdjustHeader"), "Detail_Adjustments_Heading");
                // The subheader labels the two columns, quantity then reason, and each column gets
                // its own AutomationId.
                adjustmentGrid.SetAutomationId(adjustmentGrid.AddSubheaderRow("ItemCarouselPage_AdjustQuantity", "ItemCarouselPage_AdjustReason"), "Detail_Adjustments_Quantity_Heading", "Detail_Adjustments_Reason_Heading");
                // Reason labels are resolved by id through a ReasonUtil built from the page's
                // Config.
                var adjustReasonUtil = new ReasonUtil(Config);
                foreach (var adjusment in adjustments)
                {
                    // Voided adjustments are skipped, so a list that holds only void entries still
                    // shows the headers but no data rows.
                    if (!adjusment.IsVoid)
                    {
                        var actualReason = adjustReasonUtil.GetReasonById(adjusment.ReasonId).Label;
                        adjustmentGrid.SetAutomationId(adjustmentGrid.AddDataRow(adjusment.Value.ToString(), actualReason), "Detail_Adjustments_Adjustmnent_Quantity", "Detail_Adjustments_Adjustmnent_Reason");
                    }
                }

                return adjustmentGrid;
            }

            return null;
        }

        private View BuildPalletSummaryGrid()
        {
            ItemCountSummaryGrid palletSummaryGrid = null;
            // The summary exists only for pallets. For any other item the method returns null and
            // the section is left out.
            if (ViewModel.SelectedModel.Item is PalletSurrogate palletSurrogate)
            {
                palletSummaryGrid = new ItemCountSummaryGrid(LabelTextSize);
                palletSummaryGrid.BuildGrid(palletSurrogate);
            }
            return palletSummaryGrid;
        }

        protected override SwipeTierModelBase GetTierModel()
        {
            return ViewModel.SelectedModel;
        }

        protected override TierLayoutBase GetTierModelLayout()
        {
            // The layout is created with null in both handler slots, the slots that
            // ItemListReviewPage fills with detail and drill-down callbacks.
            return new ItemTierLayout(null, null);
        }
    }
}
