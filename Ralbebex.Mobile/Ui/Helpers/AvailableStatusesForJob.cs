/*
 * Builds the action buttons for one job or a set of jobs, filling the list at construction like
 * the item variant. The single-job path applies the trip-start guard and delivery-mode form
 * checks, then branches on the parent stop's status. An arrived stop gets the detailed set from
 * AddArrivedStopOptions. The multi-job path intersects per-job instances and, unlike items,
 * applies no batch filter.
 */
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.Persistence.FieldData.Utils;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.UiControls.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class AvailableStatusesForJob : List<ButtonActionType>
    {
        private IConfiguration Config { get; set; }

        /// <summary>
        /// Calls JobUtil on every read; the value is not cached.
        /// </summary>
        private bool JobBeginEnabled
        {
            get
            {
                return JobUtil.BeginRequired();
            }
        }

        public AvailableStatusesForJob(Job job, IConfiguration config)
            : this(config)
        {
            UpdateStatuses(job);
        }

        public AvailableStatusesForJob(List<Job> jobs, IConfiguration config)
            : this(config)
        {
            UpdateStatuses(jobs);
        }

        /// <summary>
        /// Sets Config before the public constructors call UpdateStatuses.
        /// </summary>
        private AvailableStatusesForJob(IConfiguration config)
        {
            Config = config;
        }

        private void UpdateStatuses(Job job)
        {
            Clear();
            if (job == null)
            {
                return;
            }

            // Requires a non-null parent stop, trip and route. A trip that has not started shows
            // only the message.
            if (!job.ParentStop.ParentTrip.ParentRoute.IsTripStarted)
            {
                Add(ButtonActionType.TRIP_NOT_STARTED_MESSAGE);
                return;
            }

            var reviewFormAdded = false;

            // Drafts end the method with RESUME_DRAFT and DISCARD_DRAFT, preceded by REVIEW_FORMS
            // when finished forms also exist.
            if (Config.IsDeliveryMode)
            {
                reviewFormAdded = AddReviewForms(job);

                if (FDFormInstanceUtil.HasDrafts(job, FDFormInstanceType.DRIVER))
                {
                    AddResumeDraft();
                    AddDiscardDraft();
                    return;
                }
            }

            // The parent stop's status, not the job's, selects which set is built.
            switch (job.ParentStop.Status)
            {
                case RoutingStatus.ARRIVE:
                    AddArrivedStopOptions(job);
                    break;
                case RoutingStatus.DepartedEnRoute:
                    if (!reviewFormAdded)
                    {
                        Add(ButtonActionType.ServicingJobs);
                    }
                    break;
                // For other stop statuses, finalised jobs get JobStatus plus ServicingJobs. Both
                // are suppressed when form review was offered.
                default:
                    if (!reviewFormAdded)
                    {
                        if (job.HasFinalStatus)
                        {
                            Add(ButtonActionType.JobStatus);
                        }
                        Add(ButtonActionType.ServicingJobs);
                    }
                    break;
            }
        }

        private bool AddReviewForms(Job job)
        {
            if (FDFormInstanceUtil.HasFinishedForms(job, FDFormInstanceType.DRIVER))
            {
                Add(ButtonActionType.REVIEW_FORMS);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps only actions common to every job; an empty list gives an empty result.
        /// </summary>
        private void UpdateStatuses(List<Job> jobs)
        {
            Clear();

            IEnumerable<ButtonActionType> statuses = null;
            jobs.ForEach((i) =>
            {
                if (statuses == null)
                {
                    statuses = new AvailableStatusesForJob(i, Config);
                }
                else
                {
                    statuses = statuses.Intersect(new AvailableStatusesForJob(i, Config));
                }
            });
            
            AddRange(statuses ?? Enumerable.Empty<ButtonActionType>());
        }

        /// <summary>
        /// The three branches are exclusive. A stop that requires begin, with no begin message
        /// sent, offers only JobBegin. An unfinished Level2 job on the options screen offers at
        /// most BEGIN. Otherwise restore and status actions are evaluated.
        /// </summary>
        private void AddArrivedStopOptions(Job job)
        {
            if (StopUtil.BeginRequired(job.ParentStop) && !job.IsBeginMessageAlreadySent)
            {
                Add(ButtonActionType.JobBegin);
            }
            else if (Config.RouteCompleteOperation == CompleteOperation.OptionsScreen && job.ServiceLevel == JobServiceLevel.Level2 && !job.HasFinishedAllItems)
            {
                AddBegin(job);
            }
            else
            {
                AddRestore(job);

                if (!job.HasFinalStatus)
                {
                    // JobArrived appears for delivery jobs whose dependent jobs do not pass
                    // CheckDependentJobs, which is called with null.
                    if (job.HasDependencies && StopTypesUtil.IsDelivery(job.JobType) && !job.CheckDependentJobs(null))
                    {
                        Add(ButtonActionType.JobArrived);
                    }

                    // With no standby items, the job offers begin or complete. Miss, skip and
                    // exception are added only while no item is complete.
                    if (job.Items.All(i => i.Status != RoutingStatus.Standby))
                    {
                        AddCompleteOrBegin(job);

                        if (!job.Items.Any(i => i.Status == RoutingStatus.COMPLETE))
                        {
                            AddMiss(job);
                            AddSkip(job);
                            AddExceptionIfJobIsStarted(job);
                        }
                    }
                    else
                    {
                        // With standby items, begin or complete and exception are skipped when the
                        // stop completes on the items screen. MISS is always evaluated, and SKIP
                        // is withheld while the job is DepartedEnRoute.
                        if (job.ParentStop.CompleteOperation != CompleteOperation.ItemsScreen)
                        {
                            AddCompleteOrBegin(job);
                            AddExceptionIfJobIsStarted(job);
                        }

                        AddMiss(job);

                        if (job.Status != RoutingStatus.DepartedEnRoute)
                        {
                            AddSkip(job);
                        }
                    }
                }
            }
        }

        private void AddComplete(Job job)
        {
            // COMPLETE is withheld only when all three hold: the options screen, Level2 service
            // and pending items.
            if (Config.RouteCompleteOperation != CompleteOperation.OptionsScreen ||
                job.ServiceLevel != JobServiceLevel.Level2 ||
                !job.HasPendingItems)
            {
                Add(ButtonActionType.COMPLETE);
            }
        }

        private void AddExceptionIfJobIsStarted(Job job)
        {
            // Because && binds tighter than ||, EXCEPTION is considered at start or final depots,
            // when service time is not captured at Depart, or when begin is enabled and already
            // sent.
            if (job.ParentStop.IsStartOrFinalDepot ||
                    Config.JobServiceTime != CaptureJobServiceTime.Depart || JobBeginEnabled && job.IsBeginMessageAlreadySent)
            {
                AddException(job);
            }
        }

        private void AddException(Job job)
        {
            if (Config.ShowException == ShowExceptionMenu.BothLevels ||
                Config.ShowException == ShowExceptionMenu.StopLevel)
            {
                Add(ButtonActionType.EXCEPTION);
            }
        }

        /// <summary>
        /// True means BEGIN was added; AddCompleteOrBegin uses this to decide whether COMPLETE is
        /// offered instead.
        /// </summary>
        private bool AddBegin(Job job)
        {
            if (!job.IsBeginMessageAlreadySent && !job.ParentStop.IsStartOrFinalDepot && JobBeginEnabled)
            {
                Add(ButtonActionType.BEGIN);
                return true;
            }
            return false;
        }

        private void AddResumeDraft()
        {
            Add(ButtonActionType.RESUME_DRAFT);
        }

        private void AddDiscardDraft()
        {
            Add(ButtonActionType.DISCARD_DRAFT);
        }

        private void AddCompleteOrBegin(Job job)
        {
            if (!AddBegin(job))
            {
                AddComplete(job);
            }
        }

        private void AddMiss(Job job)
        {
            if (Config.ShowMiss == MissOption.StopLevel ||
                Config.ShowMiss == MissOption.BothLevels)
            {
                Add(ButtonActionType.MISS);
            }
        }

        private void AddSkip(Job job)
        {
            // SKIP needs configuration to allow it, and only start depots and customer stops
            // qualify.
            if (Config.ShowSkip.AllowSkipJob())
            {
                if (job.ParentStop.IsStartDepot || job.ParentStop.IsCustomerStop)
                {
                    Add(ButtonActionType.SKIP);
                }
            }
        }

        private void AddRestore(Job job)
        {
            if (job.CanBeRestored)
            {
                Add(ButtonActionType.RESTORE);
            }
        }
    }
}
