/*
 * Lists the dependent jobs of one job as JobTierModel items. RefreshData, called directly or
 * through RefreshDataCommand, rebuilds the collection from BaseJob.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Ui.Models;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class DependentJobListViewModel : MlxViewModel
    {
        public ICommand RefreshDataCommand { get; }

        public ObservableCollection<JobTierModel> Items { get; } = new ObservableCollection<JobTierModel>();

        public Job BaseJob { get; private set; }

        public DependentJobListViewModel(Job job)
        {
            BaseJob = job;
            RefreshDataCommand = new Command(() => RefreshData());
        }

        public void RefreshData()
        {
            // The list is cleared first so each refresh replaces the items instead of appending to
            // them. A job without dependencies leaves the list empty.
            Items.Clear();
            if (BaseJob.HasDependencies) {
                foreach (var j in BaseJob.DependentJobs) {
                    Items.Add(new JobTierModel(j));
                }
            }
        }
    }
}
