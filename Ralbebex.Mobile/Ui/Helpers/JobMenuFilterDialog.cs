/*
 * Shows a popup list of job status filters for the route's selected stop, each labelled with how
 * many of that stop's jobs match. The constructor builds the counts before adding the options,
 * because every option reads its count when it is created. Picking an option passes that filter to
 * the callback given to the constructor, and the current filter is marked as selected.
 */
using System;
using System.Linq;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Ui.Enums;
using Ralbebex.Mobile.Ui.Filters;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Dialogs;

namespace Ralbebex.Mobile.Ui.Helpers
{
    class JobMenuFilterDialog : PopupListDialog
    {
        private JobMenuFilter CurrentJobFilter { get; set; }

        private Action<JobMenuFilter> ApplyJobFilter { get; set; }

        private CountMap<JobMenuFilter> FilterCountMap { get; set; }

        /// <summary>
        /// route.SelectedStop must be non-null, because BuildFilterCountMap reads its Jobs.
        /// </summary>
        public JobMenuFilterDialog(JobMenuFilter currentJobFilter, IRoute route, Action<JobMenuFilter> applyJobFilter)
        {
            CurrentJobFilter = currentJobFilter;
            ApplyJobFilter = applyJobFilter;
            Title = "JobFilter_Title";
            BuildFilterCountMap(route);
            AddStatusOptions(route);
        }

        protected void AddStatusOption(JobMenuFilter opt, int index = -1)
        {
            string optionName = Localization.GetEnumString(opt);
            int count = FilterCountMap.GetCount(opt);
            string text = Localization.Format("ItemFilter_OptionFormat", optionName, count.ToString());
            // The lambda captures this call's opt, so each row applies its own filter.
            InsertRawOption(index, text, () => ApplyJobFilter(opt), CurrentJobFilter == opt);
        }

        protected void AddStatusOptions(IRoute route)
        {
            var opts = EnumUtil.ToEnumerable<JobMenuFilter>().ToList();

            IConfiguration config = Resolver.Resolve<IConfiguration>();

            // When jobs need no begin step, the BEGIN and PENDINGANDBEGIN options are dropped,
            // though their counts are still built.
            if (!JobUtil.BeginRequired())
            {
                opts.Remove(JobMenuFilter.PENDINGANDBEGIN);
                opts.Remove(JobMenuFilter.BEGIN);
            }
            foreach (JobMenuFilter opt in opts)
            {
                // ALL is skipped here and added last at index 0, so it sits above the options
                // already added.
                if (opt != JobMenuFilter.ALL)
                {
                    AddStatusOption(opt);
                }
            }
            //move the ALL at the top
            AddStatusOption(JobMenuFilter.ALL, 0);
        }

        protected void BuildFilterCountMap(IRoute route)
        {
            FilterCountMap = new CountMap<JobMenuFilter>();
            IConfiguration config = Resolver.Resolve<IConfiguration>();

            // Each job adds one to ALL and to at most two status filters. For jobs PENDING, BEGIN
            // and COMPLETE, the counts are ALL 3, PENDING 1, BEGIN 1, PENDINGANDBEGIN 2 and
            // COMPLETE 1.
            foreach (var itm in route.SelectedStop.Jobs)
            {
                FilterCountMap.Increment(JobMenuFilter.ALL);
                switch (itm.Status)
                {
                    case RoutingStatus.COMPLETE:
                        FilterCountMap.Increment(JobMenuFilter.COMPLETE);
                        break;
                    case RoutingStatus.MISSED:
                        FilterCountMap.Increment(JobMenuFilter.MISSED);
                        break;
                    case RoutingStatus.INCOMPLETE:
                    // INCOMPLETE jobs are counted as pending.
                    case RoutingStatus.PENDING:
                        FilterCountMap.Increment(JobMenuFilter.PENDING);
                        FilterCountMap.Increment(JobMenuFilter.PENDINGANDBEGIN);
                        break;
                    case RoutingStatus.BEGIN:
                        FilterCountMap.Increment(JobMenuFilter.BEGIN);
                        FilterCountMap.Increment(JobMenuFilter.PENDINGANDBEGIN);
                        break;
                    // These statuses add to ALL only, so the status counts may sum to less than
                    // ALL.
                    case RoutingStatus.COMPLETE_WITH_EXCEPTION:
                        break;
                    case RoutingStatus.NEW:
                        break;
                    case RoutingStatus.ARRIVE:
                        break;
                }
            }
        }
    }
}
