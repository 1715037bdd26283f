/*
 * Builds the detail view for one job on the selected stop from optional sections, which are
 * supplied to DetailViewBase through overrides. Each private builder returns null when its data is
 * blank or absent, and the remaining sections come from the base class. The button bar either
 * returns to the list or pushes the item list, and a flag stops a second push while one is in
 * progress. The info bar shows the job's one-based position and an item count summary.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Ralbebex.Mobile.Ui.UiElements;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Ralbebex.Mobile.Ui.ViewModels;
using Unity;
using Ralbebex.Mobile.Ui.Helpers;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using static GARVEVEX.Foundation.Ui.Controls.CSharpControls.MultiSectionDataGrid;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Interfaces;

namespace Ralbebex.Mobile.Ui.Views.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JobDetailPage : DetailViewBase
    {
        /// <summary>
        /// The cast holds because the constructor hands a JobDetailViewModel to base.
        /// </summary>
        public JobDetailViewModel ViewModel => (JobDetailViewModel)XViewModel;

        public JobDetailPage(JobDetailViewModel viewModel) : base(viewModel)
        {
            Title = Localization.GetString("JobCarouselPage_Heading");
            BuildDetailPageToolbar();
        }

        protected override IEnumerable<View> BuildDetailSections()
        {
            // Array order sets the order of sections on the page, with stop info first and
            // measures last.
            return new[]
            {
                BuildStopInfoGrid(),
                BuildPhoneNumberGrid(),
                BuildJobInfoGrid(),
                BuildCommentGrid(),
                BuildConfigurableRowGrid(),
                BuildOpeningTimesGrid(),
                BuildDependencyGrid(),
                BuildMeasuresGrid()
            };
        }

        protected override PageButtonBar BuildButtonBar()
        {
            var job = ViewModel.SelectedJob;
            var bar = new PageButtonBar();
            bar.AddButton("Common_List", "List.png", BackToListView);
            // The second button opens the item list through OnTierClick.
            bar.AddButton("PageButtonBar_SubList", "Common_ItemList", "List.png", OnTierClick);

            return bar;
        }

        private void OnTierClick()
        {
            // IsItemClicked blocks repeated taps so that only one ItemListPage push runs at a
            // time. It is reset once PushAsync completes.
            if (IsItemClicked)
                return;

            IsItemClicked = true;
            // The push runs on the main thread with a newly resolved ItemListPage.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Navigation.PushAsync(Container.Resolve<ItemListPage>());
                IsItemClicked = false;
            });
        }

        
        protected override PageInfoBar BuildInfoBar()
        {
            var job = ViewModel.SelectedModel.Job;
            // Sequence is shown plus one, so a job with Sequence 0 out of 4 jobs reads as job 1 of
            // 4.
            var item = new PageInfoBar
            {
                LeftLabelText = Localization.Format("JobCarouselPage_JobNumber", job.Sequence + 1, ViewModel.TotalJobs),
                RightLabelText = Ui.Helpers.JobUtil.GetItemsCountInfo(job, Localization)
            };
            return item;
        }
        private View BuildMeasuresGrid()
        {
            var tierModel = ViewModel?.SelectedModel;
            // The section depends on the selected job's HasMeasures flag. A null view model or job
            // also skips it.
            if (ViewModel?.SelectedJob?.HasMeasures != true )
            {
                return null;
            }
            var measureGrid = new DetailGrid
            {
                TextSize = LabelTextSize,
                DataLocalizationFilter = null
            };
            measureGrid.SetAutomationId(measureGrid.AddHeaderRow("StopCarouselPage_MeasuresHeader"), "Detail_Measures_Heading");
            foreach (var measure in ViewModel?.SelectedJob.Measures.MeasureItems)
            {
                // The actual value is shown when one is recorded, otherwise the planned value. For
                // example, planned 10 with no actual shows 10.
                measureGrid.SetAutomationId(measureGrid.AddDataRow(measure.MeasureName, measure.ActualValue == null ? measure.PlannedValue.ToString() : measure.ActualValue.ToString()), "Detail_Measures_Measure_Name", "Detail_Measures_Measure_Value");
            }

            return measureGrid;
        }

        private View BuildDependencyGrid()
        {
            var tierModel = ViewModel.SelectedModel;
            // The stop must have both jobs and dependent stops, otherwise there is no section.
            if (!ViewModel.Route.SelectedStop.HasJobs || !ViewModel.Route.SelectedStop.HasDependentStops)
            {
                return null;
            }

            DetailGrid depGrid = new DetailGrid
            {
                TextSize = LabelTextSize
            };

            // When the job has no dependent stop list, the grid is still returned with no rows.
            if (tierModel.Job.DependentStops != null)
            {
                // The heading reads pickup-for when the job type is a pickup or the stop type is
                // 0, and deliver-from otherwise.
                if (Routing.Model.Enums.StopTypesUtil.IsPickup(tierModel.Job.JobType) || ViewModel.Route.SelectedStop.StopType == 0)
                {
                    depGrid.SetAutomationId(depGrid.AddHeaderRow("StopDetail_PickupFor"), "Detail_Dependency_Counterparts_Heading");
                }
                else
                {
                    depGrid.SetAutomationId(depGrid.AddHeaderRow("StopDetail_DeliverFrom"), "Detail_Dependency_Counterparts_Heading");
                }
                // Sort dependent stop list by stopSeq;
                foreach (var depStop in tierModel.Job.DependentStops.OrderBy(stop => stop.Sequence))
                {
                    // Names pass through Decrypter.Decrypt. A blank result is skipped, so that
                    // stop adds no row.
                    var dependentStopName = Decrypter.Decrypt(depStop.StopName);
                    if (!string.IsNullOrWhiteSpace(dependentStopName))
                    {
                        var labelStopName = new Label
                        {
                            Text = dependentStopName,
                            LineBreakMode = LineBreakMode.TailTruncation,
                            HorizontalOptions = LayoutOptions.Start,
                            AutomationId = "Detail_Dependency_Counterparts_Stop_StopName"
                        };
                        // Only set TextColor property if it's not null/empty
                        if (labelStopName != null && depStop != null)
                        {
                            // The text colour for each dependent stop comes from StopUtil, which
                            // is resolved from the container for every row.
                            labelStopName.TextColor = Container.Resolve<StopUtil>().GetDependentStopTextColor(depStop);
                        }
                        depGrid.AddDataRow(labelStopName);
                    }
                }
            }

            return depGrid;
        }

        private View BuildOpeningTimesGrid()
        {
            var tierModel = ViewModel.SelectedModel;
            // The section is left out when BeginTime or Close is blank, or when CompleteTime and
            // Open are both blank.
            if (string.IsNullOrWhiteSpace(tierModel.BeginTime) || (string.IsNullOrWhiteSpace(tierModel.CompleteTime) && string.IsNullOrWhiteSpace(tierModel.Open)) || string.IsNullOrWhiteSpace(tierModel.Close))
            {
                return null;
            }

            DetailGrid bGrid = new DetailGrid
            {
                TextSize = LabelTextSize
            };
            bGrid.SetAutomationId(bGrid.AddHeaderRow("StopCarouselPage_BusinessHoursLabel"), "Detail_BusinessHours_Heading");
           
            // Begin and complete rows are added as a pair, as are open and close. Each row is
            // labelled by a JobCarouselPage_ key with the time as its value.
            if (!string.IsNullOrWhiteSpace(tierModel.BeginTime) || !string.IsNullOrWhiteSpace(tierModel.CompleteTime))
            {
            bGrid.SetAutomationId(bGrid.AddDataRow("JobCarouselPage_Begin", tierModel.BeginTime), "Detail_BeginTime_Label", "Detail_BeginTime");
            bGrid.SetAutomationId(bGrid.AddDataRow("JobCarouselPage_Complete", tierModel.CompleteTime), "Detail_CompleteTime_Label", "Detail_CompleteTime");
            }
            if (!string.IsNullOrWhiteSpace(tierModel.Open) || !string.IsNullOrWhiteSpace(tierModel.Close))
            {
            bGrid.SetAutomationId(bGrid.AddDataRow("JobCarouselPage_Open", tierModel.Open), "Detail_OpenTime_Label", "Detail_OpenTime");
            bGrid.SetAutomationId(bGrid.AddDataRow("JobCarouselPage_Close", tierModel.Close), "Detail_CloseTime_Label", "Detail_CloseTime");
            }
            return bGrid;
        }

        protected override SwipeTierModelBase GetTierModel()
        {
            return ViewModel.SelectedModel;
        }

        protected override TierLayoutBase GetTierModelLayout()
        {
            // The tier layout is created with null in both handler slots.
            return new JobTierLayout(null, null);
        }
    }
}
