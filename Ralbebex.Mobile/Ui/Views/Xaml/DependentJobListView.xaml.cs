/*
 * Shows a Xamarin.Forms page listing dependent jobs and lets the user open the field data recorded
 * for one of them. The constructor resolves a field-data helper from the Unity container,
 * refreshes the view model and only then binds it and sets a localized title. Selecting a row that
 * carries a disclosure image maps the job's status to an action key. It shows the job's field data
 * for that action, or a toast when none exists.
 */
using System;
using GARVEVEX.Foundation.Ui.Controls.CSharpControls;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.Ui.Core.Views;
using Unity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ralbebex.Mobile.Ui.Views.Xaml
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DependentJobListView : XamlViewBase
    {
        public DependentJobListViewModel ViewModel => (DependentJobListViewModel)XViewModel;

        protected override bool SetBindingContextManually => true;

        public FieldDataUtil FDUtil { get; }

        public DependentJobListView(DependentJobListViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();

            FDUtil = Container.Resolve<FieldDataUtil>();

            // Data is refreshed before BindingContext is assigned, so the first binding pass
            // already sees the loaded list.
            ViewModel.RefreshData();
            BindingContext = ViewModel;
            Title = Localization.GetString("PageTitle_DependentJobListView");
        }

        private void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var oListView = (ListView)sender;
            // Clearing the selection lets the same row be tapped again; the resulting null
            // selection is ignored by the check in ListView_ItemSelected.
            oListView.SelectedItem = null;
        }

        private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem != null)
            {
                JobTierModel ot = (JobTierModel)e.SelectedItem;
                // Rows without a disclosure image open nothing, but their selection is still
                // cleared below.
                if (ot.DisclosureImage != null)
                    ViewFieldData(ot.Job);
                var lst = (ListView)sender;
                lst.SelectedItem = null;
            }
        }

        private async void ViewFieldData(Routing.Model.Models.Job job)
        {
            string lstrAction = getActionFromStatus(job.Status);
            var blnJobFDExist = FDUtil.JobDependentFDExist(job, lstrAction, true);
            // A status with no mapping yields a null action, so it falls to the toast even though
            // the existence check was already run.
            if (lstrAction != null  &&  lstrAction.Length > 0  &&  blnJobFDExist)
                await FDUtil.ShowJobFD(job, lstrAction, null);
            else
                new Toast("JobList_NoDataRecorded").Show();
        }
        /// <summary>
        /// Maps a routing status to a field-data action key, for example SKIP gives "On_Miss";
        /// every other unlisted status gives null.
        /// </summary>
        private string getActionFromStatus(Routing.Model.Enums.RoutingStatus status)
        {
            switch (status)
            {
                case Routing.Model.Enums.RoutingStatus.COMPLETE:
                    return "On_Complete";
                case Routing.Model.Enums.RoutingStatus.EXCEPTION:
                    return "On_Exception";
                case Routing.Model.Enums.RoutingStatus.SKIP:
                    return "On_Miss";
                case Routing.Model.Enums.RoutingStatus.MISSWITHOUTATTEMPT:
                    return "On_MissedWithoutAttempt";
                default:
                    return null;
            }
        }

    }
}
