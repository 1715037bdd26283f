/*
 * Builds a detail page from parts supplied by derived pages: a tier layout, a list of detail
 * sections, an info bar and a button bar, added in that order to stacks declared in the XAML.
 * Derived classes supply those parts through the abstract members and usually compose their
 * sections from the protected grid builders. Each builder reads the selected stop or job from the
 * view model and returns null when it has nothing to show, so the section is omitted. When the
 * page appears, it clears the selected model's selection flag and the view model's busy state.
 */
namespace Ralbebex.Mobile.Ui.Views.Xaml
{
    using Models;
    using Helpers;
    using Ralbebex.Mobile.Ui.Helpers;
    using Ralbebex.Mobile.Core.Enums;
    using ViewModels;
    using Routing.Model.Enums;
    using System.Collections.Generic;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using UiElements;
    using System;
    using System.Linq;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public abstract partial class DetailViewBase : XamlViewBase
    {
        /// <summary>
        /// Returns the sections shown in DetailStack, in order; null entries are skipped, which
        /// lets the grid builders below return null to hide a section.
        /// </summary>
        protected abstract IEnumerable<View> BuildDetailSections();

        /// <summary>
        /// Supplies the layout placed in TierStack; its binding context is set to the selected
        /// model after it is returned.
        /// </summary>
        protected abstract TierLayoutBase GetTierModelLayout();

        /// <summary>
        /// Supplies the model whose configurable rows BuildConfigurableRowGrid reads; it is called
        /// again on each build.
        /// </summary>
        protected abstract SwipeTierModelBase GetTierModel();

        protected abstract PageInfoBar BuildInfoBar();

        /// <summary>
        /// Casts the base view model on every access; an XViewModel that is not a
        /// DetailViewModelBase throws InvalidCastException here.
        /// </summary>
        DetailViewModelBase ViewModel => (DetailViewModelBase)XViewModel;

        /// <summary>
        /// Micro-sized text is used only when ExtDevice.OnPlatform(true, false) yields true and the
        /// device is a phone; every other case gets the Default named size. All grids built here
        /// share this value.
        /// </summary>
        public double LabelTextSize => GARVEVEX.Foundation.Ui.Controls.Utilities.ExtDevice.OnPlatform(true, false)
                                       && Device.Idiom == TargetIdiom.Phone ? Device.GetNamedSize(NamedSize.Micro, typeof(Label)) : Device.GetNamedSize(NamedSize.Default, typeof(Label));

        //--------------------------------------------------------------------------
        #region CTOR
        //--------------------------------------------------------------------------

        public DetailViewBase(MlxViewModel viewModel) : base(viewModel)
        {
            // Must run first, because TierStack, DetailStack and InfoStack only exist after the
            // XAML is loaded. The abstract builders are then called from this base constructor,
            // before the derived constructor body has run.
            InitializeComponent();

            // The tier layout comes first, then the sections, then the info bar, then the button
            // bar; this order is the visual order in the stacks.
            TierStack.Children.Add(BuildTierLayout());
            AddDetailSections();
            InfoStack.Children.Add(BuildInfoBar());
            InfoStack.Children.Add(BuildButtonBar());
        }
        /// <summary>
        /// Build tier reusing the existing model/layout
        /// </summary>
        /// <returns></returns>
        TierLayoutBase BuildTierLayout()
        {
            var tierLayoutBase = GetTierModelLayout();
            // Binds the layout to the view model's selected model so that its bindings resolve
            // against the current stop or job.
            tierLayoutBase.BindingContext = ViewModel.GenericSelectedModel;
            return tierLayoutBase;
        }
        void AddDetailSections()
        {
            foreach (var viewSection in BuildDetailSections().Where(v => v != null))
            {
                DetailStack.Children.Add(viewSection);
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Exposes CreateToolbar so that derived pages can build the toolbar when they choose.
        /// </summary>
        protected void BuildDetailPageToolbar()
        {
            CreateToolbar();
        }
        protected View BuildPhoneNumberGrid()
        {
            // Returns null without a selected stop, which removes the section through
            // AddDetailSections.
            if (ViewModel?.SelectedStop == null) return null;

            string phoneNumber = ViewModel.SelectedStop.PhoneNumber;
            string mobileNumber = ViewModel.SelectedStop.MobileNumber;

            bool havePhoneNumber = !string.IsNullOrEmpty(phoneNumber);
            bool haveMobileNumber = !string.IsNullOrEmpty(mobileNumber);

            // With neither number present the whole section is hidden rather than shown as an
            // empty header.
            if (!havePhoneNumber && !haveMobileNumber) return null;

            var grid = new DetailGrid()
            {
                TextSize = LabelTextSize,
            };

            // Heading key: both numbers give DetailView_CustomerContact, phone only gives
            // Detail_PhoneNumber_Heading, mobile only gives DetailView_MobileNumber. The
            // automation id stays Detail_PhoneNumber_Heading in every case.
            var headerText = "Detail_PhoneNumber_Heading";
            if (havePhoneNumber)
                headerText = haveMobileNumber ? "DetailView_CustomerContact" : "Detail_PhoneNumber_Heading";
            else if (haveMobileNumber)
                headerText = "DetailView_MobileNumber";

            grid.SetAutomationId(grid.AddHeaderRow(headerText), "Detail_PhoneNumber_Heading");
            if (havePhoneNumber)
                grid.AddPhoneNumberRow("DetailView_PhoneNumberShort", phoneNumber);
            if (haveMobileNumber)
                grid.AddPhoneNumberRow("DetailView_MobileNumberShort", mobileNumber);

            return grid;
        }
        protected View BuildCommentGrid()
        {
            // A null view model or an empty comment both yield no section.
            string comment = ViewModel?.GetComment();

            if (string.IsNullOrEmpty(comment))
                return null;

            // DataLocalizationFilter is set to null for this grid only; the other grids keep their
            // default.
            var grid = new DetailGrid()
            {
                TextSize = LabelTextSize,
                ColumnsSameWidth = true,
                DataLocalizationFilter = null
            };

            grid.SetAutomationId(grid.AddHeaderRow("StopCarouselPage_CommentHeader"), "Detail_Comments_Heading");

            // The stored comment is passed through Decrypter.Decrypt before it is shown as a
            // single data row.
            grid.SetAutomationId(grid.AddDataRow(Decrypter.Decrypt(comment)), "Detail_Comments");

            return grid;
        }
        protected View BuildConfigurableRowGrid()
        {
            var model = GetTierModel();
            // Hidden when the tier model reports no configurable rows.
            if (!model.HasConfigurableRows) return null;

            return new ConfigurableRowGrid(model.ConfigurableRows, LabelTextSize);
        }
        protected View BuildStopInfoGrid()
        {
            if (ViewModel?.SelectedStop == null) return null;

            // Street and city lines are built separately; the section is hidden only when both are
            // empty, and otherwise both rows are added even if one is empty.
            string addressStreet = StopUtil.BuildStopAddressStreet(ViewModel.SelectedStop, Localization);
            string addressCity = StopUtil.BuildStopAddressCity(ViewModel.SelectedStop, Localization);

            if (string.IsNullOrEmpty(addressStreet) && string.IsNullOrEmpty(addressCity))
                return null;

            var grid = new DetailGrid()
            {
                TextSize = LabelTextSize,
                ColumnsSameWidth = true
            };

            grid.SetAutomationId(grid.AddHeaderRow("StopCarouselPage_Heading"), "Detail_Heading");

            grid.AddAddressRow(ViewModel.SelectedStop, addressStreet, "Detail_AddressLine1");
            grid.AddAddressRow(ViewModel.SelectedStop, addressCity, "Detail_AddressLine2");

            return grid;
        }
        protected View BuildTimeInfoGrid()  
        {
            // Unlike the other builders this one does not check for a selected stop first.
            // Config.IsMerchandiser chooses between the two time layouts.
            var stopModel = new StopTierModel(ViewModel.SelectedStop);  

            return Config.IsMerchandiser? Merchandiser_BuildTimeInfoGrid(stopModel) : Delivery_BuildTimeInfoGrid(stopModel);
        }

        /// <summary>
        /// Hook for derived pages to style the two labels picked by the delivery grid; the base
        /// does nothing. Either label may come from a row that was never added.
        /// </summary>
        protected virtual void SetTimeBaseAlerts(Label lowerBoundLabel, Label upperBoundLabel)
        {
        }

        View Delivery_BuildTimeInfoGrid(StopTierModel stopTierModel)
        {
            var grid = new DetailGrid()
            {
                TextSize = LabelTextSize,
                ColumnsSameWidth = true
            };

            // These stay -1 when their row is skipped, and that -1 is what GetLabelAt receives
            // below.
            int rowIndexArrive = -1;
            int rowIndexDepart = -1;
            int rowIndexOpen = -1;
            int rowIndexClose = -1;

            //show arrive and depart times if either visible
            if (stopTierModel.ArriveTimeIsVisible || stopTierModel.DepartTimeIsVisible)
            {
                // Three columns: 0 is the row label, 1 the scheduled time, 2 the projected time.
                // The header appears when either arrive or depart is visible.
                grid.SetAutomationId(grid.AddHeaderRow("StopCarouselPage_ServiceTimesLabel", "StopCarouselPage_ScheduledTimeLabel", "StopCarouselPage_ProjectedTimeLabel"), "Detail_ServiceTime_Heading", "Detail_ScheduledTime_Heading", "Detail_ProjectedTime_Heading");

                if (stopTierModel.ArriveTimeIsVisible)
                {
                    // SetAutomationId returns the index of the row just added, which is kept for
                    // the alert lookup.
                    rowIndexArrive = grid.SetAutomationId(grid.AddDataRow("StopCarouselPage_ArriveTimeLabel", stopTierModel.PlannedArriveTime, stopTierModel.ProjectedArriveTime), "Detail_ArriveTime_Label", "Detail_PlannedArriveTime", "Detail_ProjectedArriveTime");
                }
                if (stopTierModel.DepartTimeIsVisible)
                {
                    rowIndexDepart = grid.SetAutomationId(grid.AddDataRow("StopCarouselPage_DepartTimeLabel", stopTierModel.PlannedDepartTime, stopTierModel.ProjectedDepartTime), "Detail_DepartTime_Label", "Detail_PlannedDepartTime", "Detail_ProjectedDepartTime");
                }
            }

            //show open and close if either visible
            if (stopTierModel.OpenInfoIsVisible || stopTierModel.CloseInfoIsVisible)
            {
                grid.SetAutomationId(grid.AddHeaderRow("StopCarouselPage_BusinessHoursLabel"), "Detail_BusinessHours_Heading");

                if (stopTierModel.OpenInfoIsVisible)
                {
                    // Open and close rows have a single value in column 1.
                    rowIndexOpen = grid.SetAutomationId(grid.AddDataRow("StopCarouselPage_OpenTimeLabel", stopTierModel.EarliestTime), "Detail_OpenTime_Label", "Detail_OpenTime");
                }
                if (stopTierModel.CloseInfoIsVisible)
                {
                    rowIndexClose = grid.SetAutomationId(grid.AddDataRow("StopCarouselPage_CloseTimeLabel", stopTierModel.LatestTime), "Detail_CloseTime_Label", "Detail_CloseTime");
                }
            }

            //raise alert if applicable...
            switch (Config.TimeBasedAlert)
            {
                // Late and Closed pass the open and close values in column 1.
                case TimeBaseAlert.Late:
                case TimeBaseAlert.Closed:
                    SetTimeBaseAlerts(grid.GetLabelAt(1, rowIndexOpen), grid.GetLabelAt(1, rowIndexClose));
                    break;
                // Early passes the projected arrive and depart times in column 2.
                case TimeBaseAlert.Early:
                    SetTimeBaseAlerts(grid.GetLabelAt(2, rowIndexArrive), grid.GetLabelAt(2, rowIndexDepart));
                    break;
                // None passes the scheduled arrive and depart times in column 1. Any other
                // TimeBasedAlert value matches no case, so SetTimeBaseAlerts is not called.
                case TimeBaseAlert.None:
                    SetTimeBaseAlerts(grid.GetLabelAt(1, rowIndexArrive), grid.GetLabelAt(1, rowIndexDepart));
                    break;
            }

            return grid;
        }
        View Merchandiser_BuildTimeInfoGrid(StopTierModel stopTierModel)
        {

            var grid = new DetailGrid()
            {
                TextSize = LabelTextSize
            };

            // Each group gets its header when visible, but each row is added only when its value
            // differs from the localized Common_NotApplicable text, so a group can show a header
            // with no rows.
            if (stopTierModel.MerchandiserDriverTimesIsVisible)
            {
                //add the datagrid headers
                grid.SetAutomationId(grid.AddHeaderRow("Common_DriverTimes", "Common_Time"), "Detail_Driver_Category_Heading", "Detail_Driver_Time_Heading");

                //if there is valid data to show...
                if (stopTierModel.DriverProjectedDelivery != Localization.GetString("Common_NotApplicable", false))
                {
                    grid.SetAutomationId(grid.AddDataRow("Common_ProjectedDelivery", stopTierModel.DriverProjectedDelivery), "Detail_Driver_ProjectedDelivery_Label", "Detail_Driver_ProjectedDelivery");
                }

                if (stopTierModel.DriverProjectedDepart != Localization.GetString("Common_NotApplicable", false))
                {
                    grid.SetAutomationId(grid.AddDataRow("Common_ProjectedDeparture", stopTierModel.DriverProjectedDepart), "Detail_Driver_ProjectedDeparture_Label", "Detail_Driver_ProjectedDeparture");
                }

                if (stopTierModel.DeliveryPlannedServiceTime != Localization.GetString("Common_NotApplicable", false))
                {
                    grid.SetAutomationId(grid.AddDataRow("Common_PlannedServiceTime", stopTierModel.DeliveryPlannedServiceTime), "Detail_Driver_PlannedServiceTime_Label", "Detail_Driver_PlannedServiceTime");
                }

                if (stopTierModel.DeliveryServiceTime != Localization.GetString("Common_NotApplicable", false))
                {
                    grid.SetAutomationId(grid.AddDataRow("Common_ActualServiceTime", stopTierModel.DeliveryServiceTime), "Detail_Driver_ActualServiceTime_Label", "Detail_Driver_ActualServiceTime");
                }
            }

            if (stopTierModel.MerchandiserTimesIsVisible)
            {
                //add the datagrid headers
                grid.SetAutomationId(grid.AddHeaderRow("Common_MerchandiserTimes", "Common_Time"), "Detail_Merchandiser_Category", "Detail_Merchandiser_Time_Heading");

                if (stopTierModel.PlannedServiceTime != Localization.GetString("Common_NotApplicable", false))
                {
                    grid.SetAutomationId(grid.AddDataRow("Common_PlannedServiceTime", stopTierModel.PlannedServiceTime), "Detail_Merchandiser_PlannedServiceTime_Label", "Detail_Merchandiser_PlannedServiceTime");
                }

                if (stopTierModel.ProjectedArriveTime != Localization.GetString("Common_NotApplicable", false))
                {
                    grid.SetAutomationId(grid.AddDataRow("Common_ProjectedArrival", stopTierModel.ProjectedArriveTime), "Detail_Merchandiser_ProjectedArrival_Label", "Detail_Merchandiser_ProjectedArrival");
                }
            }

            return grid;
        }

        protected View BuildJobInfoGrid()
        {
            // No null check on ViewModel itself, unlike the stop builders; only a missing job
            // hides the section.
            var job = ViewModel.SelectedJob;
            if (job == null) return null;

            var grid = new DetailGrid()
            {
                TextSize = LabelTextSize
            };

            // Config.Is2020Mode shows an order heading with name and start time; otherwise a job
            // heading with name and type.
            if (Config.Is2020Mode)
            {
                grid.SetAutomationId(grid.AddHeaderRow("ItemCarouselPage_OrderHeader"), "Detail_Order_Heading");
                grid.SetAutomationId(grid.AddDataRow("ItemCarouselPage_Name", Decrypter.Decrypt(job.JobName)), "Detail_Order_JobName_Label", "Detail_Order_JobName");

                DateTime startDateTime;
                // The start row is added only when job.Open parses as a DateTime; an unparsable or
                // null value leaves it out.
                if (DateTime.TryParse(job.Open, out startDateTime))
                {
                    grid.SetAutomationId(grid.AddDataRow("ItemCarouselPage_StartBy", Localization.FormatTime(startDateTime, false)), "Detail_Order_StartTime_Label", "Detail_Order_StartTime");
                }
            }
            else
            {
                //add the datagrid headers                    
                grid.SetAutomationId(grid.AddHeaderRow("JobCarouselPage_Heading"), "Detail_Heading");

                grid.SetAutomationId(grid.AddDataRow("ItemCarouselPage_Name", Decrypter.Decrypt(job.JobName)), "Detail_Job_JobName_Label", "Detail_Job_JobName");
                // JobType is shown through the localized text of the StopTypes enum.
                grid.SetAutomationId(grid.AddDataRow("ItemCarouselPage_Type", Localization.GetEnumString<StopTypes>(job.JobType)), "Detail_Job_JobType_Label", "Detail_Job_JobType");
            }
            return grid;
        }
        /// <summary>
        /// Pops this page through Navigation.PopAsyncOnMainThread; derived pages may override it.
        /// </summary>
        public virtual void BackToListView() { Navigation.PopAsyncOnMainThread(); }
        #endregion



        #region Page Events
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Clears the selected model's selection flag and the busy state each time the page
            // appears, after the base handling.
            ViewModel.GenericSelectedModel.IsSelected = false;
            ViewModel.SetBusy(false);
        }
        #endregion
    }

}
