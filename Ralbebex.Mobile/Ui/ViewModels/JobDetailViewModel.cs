/*
 * Wraps one job row model, its route and a job count for a detail view, deriving the selected job
 * from the model and the selected stop from that job's parent.
 */
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class JobDetailViewModel : DetailViewModelBase<JobTierModel>
	{
        public IRoute Route { get; private set; }
        public int TotalJobs { get; internal set; }

		public override Stop SelectedStop => SelectedJob.ParentStop;

		public override Job SelectedJob => SelectedModel.Job;

        public JobDetailViewModel(JobTierModel jtm, IRoute route, int totalJobs)
		{
			SelectedModel = jtm;
            Route = route;
            TotalJobs = totalJobs;
		}

		public override string GetComment()
		{
			// Yields null rather than throwing when SelectedJob is null.
			return SelectedJob?.Comment;
		}
	}
}
