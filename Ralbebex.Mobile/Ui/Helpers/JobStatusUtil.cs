/*
 * Drives job status changes from the mobile UI: for one or several jobs it shows the field-data
 * forms for the chosen action, updates the routing model, sends job messages and then refreshes or
 * closes pages. SetJobStatus sends reconcile-stop jobs to ReconcileJob and others to ServiceJob,
 * which picks a complete, miss, skip, exception or begin handler by status. The JobStatusChanged
 * and JobStatusCancelled properties are shared state: callers set them before a run and handlers
 * read them when their forms finish, so a later call replaces an earlier call's callbacks.
 * Multi-job miss and skip run as a chain in which each job's form, on success or cancel, starts
 * the next index. TryClosePage ends most paths, starting the end-of-trip sequence when every stop
 * on the serviced trip is done and otherwise returning to the stop list or refreshing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Core;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Routing;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.MessageBuilders;
using Ralbebex.Mobile.Ui.Util;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs;
using Unity;
using Xamarin.Forms;
using System.Collections.Concurrent;
using Ralbebex.Mobile.Ui.Views;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class JobStatusUtil : ServiceUtil
    {
        /// <summary>
        /// Run after a job's routing status is set; assigned by SetJobStatus and by the multi-job
        /// miss and skip confirmations, and read later by the handlers.
        /// </summary>
        protected Action JobStatusChanged { get; set; }
        /// <summary>
        /// Used as the cancel action of the complete and begin forms; only SetJobStatus assigns it,
        /// so it keeps whatever the last SetJobStatus call passed.
        /// </summary>
        protected Action JobStatusCancelled { get; set; }
        /// <summary>
        /// Resolved from the container on each access rather than stored.
        /// </summary>
        public FieldDataUtil FDUtil => Resolver.Resolve<FieldDataUtil>();

        public JobStatusUtil(IUnityContainer container) : base(container)
        {
        }

        /// <summary>
        /// Sets the status for a completing a job.
        /// </summary>
        /// <returns>Task to complete.</returns>
        /// <param name="job">Job to set status complete.</param>
        /// <param name="option">Job status.</param>
        /// <param name="jobStatusChanged">Status was set.</param>
        public async Task SetJobStatus(Job job, RoutingStatus option, Action jobStatusChanged, Action jobStatusCancelled = null)
        {
            // Both callbacks are stored before dispatch because the handlers read them from the
            // properties only after their forms finish.
            JobStatusCancelled = jobStatusCancelled;
            // Wraps the caller's callback so a job list refresh is queued on the main thread
            // first; the caller's callback then runs on whatever thread invokes this wrapper.
            JobStatusChanged = () =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    var jobListPage = Navigation.FindPage<JobListPage> ();
                    jobListPage?.Refresh();                 
                });
                jobStatusChanged?.Invoke();
            };

            Task task = null;
            // Reconcile stops skip the per-status handlers and go through item-level reconciling
            // instead.
            if (job.ParentStop.IsReconcileStop)
            {
                task = ReconcileJob(option, job);
            }
            else
            {
                task = ServiceJob(option, job);
            }
            await task;
        }

        private IProgressIndicator progressIndicator => Resolver.Resolve<IProgressIndicator>();

        /// <summary>
        /// Reconciles one job on a reconcile stop; noFD suppresses the field-data forms even when
        /// screens are enabled.
        /// </summary>
        public async Task ReconcileJob(RoutingStatus status, Job job, bool noFD = false)
        {
            // Closing goes through TryClosePage, which also refreshes via JobStatusChanged when
            // the page is not left.
            Action<Job> StatusChange = j => TryClosePage(j);

            // Close the reconcile stop if this is the only job not marked miss or complete
            var jobs = job.ParentStop.Jobs.Where(otherJob => otherJob.Id != job.Id);
            // Checks only the other jobs, so a stop whose sole job is this one gives an empty
            // sequence, All returns true, and the stop is completed directly without touching
            // items.
            bool allCompleted = jobs.All(s => s.HasFinalStatus || s.Status == RoutingStatus.SKIP);
            if (allCompleted)
            {
                await Resolver.Resolve<StopUtil>().SetComplete(job.ParentStop, () => TryClosePage(job), null);
            }
            else
            {
                Routing.UpdateLastActionForStop(job.ParentStop, status);
                // For MISSED every item of every job on the stop is selected, even finished ones;
                // for other statuses only unfinished items. Example: items A (final) and B
                // (pending) give A and B for MISSED, only B for COMPLETE.
                var items = job.ParentStop.Jobs.SelectMany(j => j.Items).Where(i => status == RoutingStatus.MISSED || !i.HasFinalStatus);
                foreach (var item in items)
                {
                    // Any status other than COMPLETE, MISSED included, marks items as exceptions.
                    if (status == RoutingStatus.COMPLETE)
                    {
                        this.Routing.SetCompleteForItem(item);
                    }
                    else
                    {
                        this.Routing.SetExceptionForItem(item);
                    }
                }

                //Exception & Complete messages are not generally able to be sent on break stops so we have to send them immediatly.
                // Other command status messages (begin,bd,is,eor?) are sent on start break/stop.
                if (job.ParentStop.IsBreak && job.ParentStop.CanSendJobServiceRequest)
                {
                    // Only on break stops that allow job service requests; otherwise no message is
                    // sent here.
                    await Routing.SendJobRequest(job, new MessageConfig(Commands.Goods, null, true, true));
                }

                // Form action for the field-data screens when they are shown.
                var formAction = status == RoutingStatus.COMPLETE ? "On_Complete" : "On_Exception";
                // When reached from SetJobStatus the stop is always a reconcile stop, so this
                // branch is taken and the forms branch is only reachable through direct calls.
                if (noFD || !Config.ShowScreens || job.ParentStop.IsBreak || job.ParentStop.IsReconcileStop)
                {
                    StatusChange.Invoke(job);
                    JobStatusChanged?.Invoke();
                }
                else
                {
                    // The page close and change callback run only from the form completion
                    // callback; no cancel action is given.
                    await FieldDataService.ShowFieldDataForms(formAction, RouteLevel.Job, job.JobType, job, job.Id,
                        () =>
                        {
                            StatusChange.Invoke(job);
                            JobStatusChanged?.Invoke();
                        },null, keepBusy: true);
                }
            }
        }

        /// <summary>
        /// Statuses jobs one at a time by recursion through callbacks; the returned Task ends
        /// before later jobs run because SetJobStatus is not awaited.
        /// </summary>
        public async Task SetJobsStatusAsync(IEnumerable<Job> jobs, RoutingStatus action, Action completion = null, int index = 0)
        {
            // Count and ElementAt enumerate the sequence again at every step, so a lazy sequence
            // is re-evaluated each time.
            int jobCount = jobs.Count();
            if (index < jobCount)
            {
                Job job = jobs.ElementAt(index);
                Action jobChanged = () =>
                {
                    // Because && binds tighter than ||, completion runs when every job is final,
                    // or when the action is BEGIN and every job already sent its begin message.
                    bool allJobsHaveFinalStatus = jobs.All(j => j.HasFinalStatus) || action == RoutingStatus.BEGIN && jobs.All(j => j.IsBeginMessageAlreadySent);
                    if (allJobsHaveFinalStatus) completion?.Invoke();
                };
                // Example with three jobs: indexes 0 and 1 chain to the next index, index 2 uses
                // jobChanged. The same action serves as changed and cancelled, so cancelling a
                // job's form still moves the chain on.
                Action selfCompletion = (index < (jobCount - 1) ? () => SetJobsStatusAsync(jobs, action, completion, index + 1) : jobChanged);
                // Not awaited, so this method returns once the first handler has been started.
                SetJobStatus(job, action, selfCompletion, selfCompletion);
            }
        }

        // should be called from background only
        void SkipReconcileJob(Job job)
        {
            // Blocks the calling thread until the async work finishes.
            Task.Run(async () => await SkipReconcileJobAsync(job)).ConfigureAwait(false).GetAwaiter().GetResult();
        }

        // should be called from background only
        async Task SkipReconcileJobAsync(Job job)
        {
            Routing.SetSkipForJob(job);
            Stop stop = job.ParentStop;
            // The job was just set to skip, so it counts toward the check; the stop completes only
            // when every job is final or skipped.
            bool allJobsHaveFinalStatus = stop.Jobs.All(j => j.HasFinalOrSkipStatus);
            if (allJobsHaveFinalStatus)
            {
                await Resolver.Resolve<StopUtil>().SetComplete(stop, () => TryClosePage(job));
            }
        }

        protected async Task ServiceJob(RoutingStatus option, Job job)
        {
            // The last action is recorded before any form is shown, so it stays recorded even if
            // the form is cancelled.
            Routing.UpdateLastActionForJob(job, option);
            Task task = Task.CompletedTask;
            RoutingStatus status = option;
            switch (status)
            {
                case RoutingStatus.COMPLETE:
                    task = ServiceCompleteJob(job);
                    break;
                case RoutingStatus.MISSED:
                    task = MissJob(job);
                    break;
                case RoutingStatus.SKIP:
                    task = SkipJobOnStopWithManyJobs(job);
                    break;
                case RoutingStatus.EXCEPTION:
                    task = ServiceExceptionJob(job);
                    break;
                case RoutingStatus.BEGIN:
                    task = ServiceBeginJob(job);
                    break;
                // Other statuses only record the last action.
                default:
                    break;
            }
            await task;
        }

        async Task ServiceCompleteJob(Job job)
        {
            // With service time captured on status, a Goods message is sent before the form and
            // another after it completes.
            if(Config.JobServiceTime == CaptureJobServiceTime.OnStatus)
            {
                await Routing.SendJobRequest(job, new MessageConfig(Commands.Goods));
            }
            await FDUtil.ShowJobFD(job, IdentifyCompleteFD(job), async () =>
            {
                // The routing update runs on the thread pool and JobStatusChanged runs in its
                // continuation, before the second Goods message is sent.
                await Task.Run(() => Routing.SetCompleteForJob(job)).ContinueWith(t => JobStatusChanged?.Invoke());
                await Routing.SendJobRequest(job, new MessageConfig(Commands.Goods));
            }, JobStatusCancelled, false);
        }
        
        async Task ServiceBeginJob(Job job)
        {
            await FDUtil.ShowJobFD(job, "On_Begin", async () =>
            {
                // The begin message and status are set only in delivery mode, with JobServiceTime
                // not at its default enum value, off start or final depots, and once per job.
                if (Config.IsDeliveryMode && Config.JobServiceTime != default(CaptureJobServiceTime) && !job.ParentStop.IsStartOrFinalDepot
                    && !job.IsBeginMessageAlreadySent)
                {
                    await Routing.SendJobRequest(job, new MessageConfig(Commands.Goods));
                    // The status is set after the message is sent, so IsBeginMessageAlreadySent
                    // can stop a repeat.
                    await Task.Run(() => Routing.SetBeginForJob(job)).ContinueWith(t => JobStatusChanged?.Invoke());
                }
            }, JobStatusCancelled, false);
        }

        /// <summary>
        /// Asks for confirmation and then misses the given jobs in sequence.
        /// </summary>
        public void MissJobOnStopWithMultipleJobs(IEnumerable<Job> jobs)
        {
            int jobCount = jobs.Count();
            // Picks the PendingItems wording when any item of these jobs already has a final
            // status.
            bool jobsHaveItemsWithFinalStatus = jobs.Where(j => j.HasItems).SelectMany(j => j.Items).Any(i => i.HasFinalStatus);
            // Example: three jobs format the plural text with 3; one job uses the single-job text
            // without a count.
            string msg = jobCount > 1
                ? Localization.Format(jobsHaveItemsWithFinalStatus ? "JobDetail_MissMultipleJobsConfirmPendingItems" : "JobDetail_MissMultipleJobsConfirm", jobCount)
                : Localization.GetString(jobsHaveItemsWithFinalStatus ? "JobDetail_MissJobConfirmPendingItems" : "JobDetail_MissJobConfirm");
            Confirm(msg, async ok =>
            {
                if (ok)
                {
                    // Replaces any caller callback set earlier by SetJobStatus, leaving only the
                    // job list refresh.
                    JobStatusChanged = () =>
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            var jobListPage = Navigation.FindPage<JobListPage>();
                            jobListPage?.Refresh();
                        });
                    };

                    await SetJobStatusMissAsync(jobs);
                }
            });
        }

        /// <summary>
        /// Each job's MissJob gets a next delegate that misses the following index, so jobs run
        /// strictly one after another.
        /// </summary>
        protected async Task SetJobStatusMissAsync(IEnumerable<Job> jobs, int index = 0)
        {
            int jobCount = jobs.Count();
            if (index < jobCount)
            {
                Job job = jobs.ElementAt(index);
                Func<Task> next = (async () => await SetJobStatusMissAsync(jobs, index + 1));
                await MissJob(job, next);
            }
        }

        public async Task FinishStop(Job job)
        {
            // Miss-without-attempt applies only when the stop is not arrived and the configuration
            // enables it.
            bool missWithoutAttempt = job.ParentStop.Status != RoutingStatus.ARRIVE && Config.EnableMWA;
            string missVerb = missWithoutAttempt ? "On_MissedWithoutAttempt" : "On_Miss";
            bool allJobsMissed = job.ParentStop.Jobs.All(j => j.Status == RoutingStatus.MISSED);
            
            // Reconcile stops and stops with some non-missed job only check for completion instead
            // of missing the stop.
            if (allJobsMissed && !job.ParentStop.IsReconcileStop)
            {
                //Check trailer configuration, Shipment capture and MWA screens (for non break stop)
                await FDUtil.ShowStopFD(job.ParentStop, missVerb, async () =>
                {
                    Action complete = async () =>
                    {
                        // A final depot is completed rather than missed.
                        if (job.ParentStop.IsFinalDepot)
                        {
                            await Resolver.Resolve<StopUtil>().SetComplete(job.ParentStop, null, null);
                        }
                        else
                        {
                            // The stop update is awaited on the thread pool before the page is
                            // closed.
                            await Task.Factory.StartNew(() =>
                            {
                                if (missWithoutAttempt)
                                    Routing.SetMWAForStop(job.ParentStop);
                                else
                                    Routing.SetMissForStop(job.ParentStop);
                            });
                            TryClosePage(job);
                        }
                    };

                    //Handling Miss/MWA on Missed Geostops if job is the only job not seasoned.
                    var stop = job.ParentStop;
                    // With geo stops enabled, the geo-complete form is shown only when every other
                    // geo stop is final or skipped; its list holds stops allowed to send status
                    // plus this stop, and complete runs only on that form's success.
                    if (stop.IsCustomerStop && Config.EnableGeoStops)
                    {
                        var otherJobs = stop.GeoStops.Where(s => s.Id != stop.Id);
                        if (otherJobs.All(s => s.HasFinalStatus || s.Status == RoutingStatus.SKIP))
                        {
                            var jobs = stop.GeoStops.Where(s => s.OkToSendGeoStopStatus || s.Id == stop.Id);
                            await ShowGeoCompleteFd(jobs.ToList(), job, complete);
                        }
                        else complete();
                    }
                    else complete();
                }, null, false);
            }
            else
            {
                await CheckForAllJobsCompleted(job);
            }
        }

        /// <summary>
        /// The cancel action also runs next, so a cancelled form still moves a miss chain on to the
        /// next job.
        /// </summary>
        async Task MissJob(Job job, Func<Task> next = null)
        {
            //Check Goods, Piece Count, Barrel Count, Bag Count, and Tote Count FDs.
            await FDUtil.ShowJobFD(job, "On_Miss", async () =>
            {
                await Task.Factory.StartNew(() => Routing.SetMissForJob(job));
                // The change callback runs after the routing update but before the Goods message
                // is sent.
                JobStatusChanged?.Invoke();
                await Routing.SendJobRequest(job, new MessageConfig(Commands.Goods));
                // A null next yields a completed task so the await is a no-op.
                await (next?.Invoke() ?? Task.CompletedTask);
            }, async () => await (next?.Invoke() ?? Task.CompletedTask), false);
        }
        
        /// <summary>
        /// An arrived stop goes through the On_Miss form and is missed; any other stop goes through
        /// the miss-without-attempt form instead.
        /// </summary>
        private void MissJobOnStopWithOneJob(Job job)
        {
            Confirm("JobDetail_MissStopConfirm", async ok =>
            {
                if (ok)
                {
                    if (job.ParentStop.Status == RoutingStatus.ARRIVE)
                    {
                        await MissOneJob("On_Miss", job, async () =>
                        {
                            // Invoking this Action returns at its first await, so the stop update
                            // and page close finish after the caller moves on.
                            Action missStop = async () =>
                            {
                                await Task.Factory.StartNew(() => Routing.SetMissForStop(job.ParentStop));
                                TryClosePage(job);
                            };

                            var stop = job.ParentStop;
                            if (stop.IsCustomerStop && Config.EnableGeoStops)
                            {
                                var otherJobs = stop.GeoStops.Where(s => s.Id != stop.Id);
                                if (otherJobs.All(s => s.HasFinalStatus || s.Status == RoutingStatus.SKIP))
                                {
                                    var jobs = stop.GeoStops.Where(s => s.OkToSendGeoStopStatus || s.Id == stop.Id);
                                    await ShowGeoCompleteFd(jobs.ToList(), job, missStop);
                                }
                                else missStop();
                            }
                            else missStop();
                        });
                    }
                    else
                    {
                        Action missWithoutAttempt = async () =>
                        {
                            // The page is closed once MissOneJob's task ends.
                            await MissOneJob("On_MissedWithoutAttempt", job, () => Routing.SetMWAForStop(job.ParentStop));
                            TryClosePage(job);
                        };

                        var stop = job.ParentStop;
                        if (stop.IsCustomerStop && Config.EnableGeoStops)
                        {
                            var otherJobs = stop.GeoStops.Where(s => s.Id != stop.Id);
                            if (otherJobs.All(s => s.HasFinalStatus || s.Status == RoutingStatus.SKIP))
                            {
                                var jobs = stop.GeoStops.Where(s => s.OkToSendGeoStopStatus || s.Id == stop.Id);
                                await ShowGeoCompleteFd(jobs.ToList(), job, missWithoutAttempt);
                            }
                            else missWithoutAttempt();
                        }
                        else missWithoutAttempt();
                    }
                }
            });
        }
        /// <summary>
        /// Runs the given action on the thread pool when the form completes; there is no cancel
        /// action.
        /// </summary>
        private async Task MissOneJob(string formAction, Job job, Action action)
        {
            await FDUtil.ShowJobFD(job, formAction, async () =>
            {
                await Task.Factory.StartNew(action);                              
            }, null, false);
        }

        public void SkipJobOnStopWithMultipleJobs(IEnumerable<Job> jobs)
        {
            // True when every job on the stop outside the selection is already skipped, so the
            // whole stop would be skipped. First throws on an empty sequence.
            bool allJobsHaveManySkips = jobs.First().ParentStop.Jobs.Except(jobs).All(j => j.Status == RoutingStatus.SKIP);
            string msg;
            if (allJobsHaveManySkips)
            {
                msg = Localization.GetString("JobDetail_SkipStopConfirm");
            }
            else if (jobs.Count() == 1)
            {
                msg = Localization.GetString("JobDetail_SkipJobConfirm");
            }
            else
            {
                msg = Localization.Format("JobDetail_SkipMultipleJobsConfirm", jobs.Count());
            }
            Confirm(msg, async ok =>
            {
                if (ok)
                {
                    // Replaces any earlier caller callback with the job list refresh only.
                    JobStatusChanged = () =>
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            var jobListPage = Navigation.FindPage<JobListPage>();
                            jobListPage?.Refresh();
                        });
                    };

                    await SetJobStatusSkipAsync(jobs);
                }
            });
        }

        /// <summary>
        /// Each job's skip gets a next delegate for the following index, giving a strict one-by-one
        /// sequence.
        /// </summary>
        protected async Task SetJobStatusSkipAsync(IEnumerable<Job> jobs, int index = 0)
        {
            int jobCount = jobs.Count();
            if (index < jobCount)
            {
                Job job = jobs.ElementAt(index);
                Func<Task> next = (async () => await SetJobStatusSkipAsync(jobs, index + 1));
                await SkipJobOnStopWithManyJobs(job, next);
            }
        }

        private async Task SkipJobOnStopWithManyJobs(Job job, Func<Task> next = null)
        {
            await FDUtil.ShowJobFD(job, "On_Skip", async () =>
            {
                await Task.Factory.StartNew(() => Routing.SetSkipForJob(job));
                // Once every job on the stop is skipped, the stop-level skip form is shown with
                // closing the page as its back action, and next is not called on that path.
                bool allJobsHaveManySkips = job.ParentStop.Jobs.All(j => j.Status == RoutingStatus.SKIP);
                if (allJobsHaveManySkips)
                {
                    await CheckStopAfterSkippingJob(job, () => TryClosePage(job));
                }
                else
                {
                    TryClosePage(job);

                    if (next != null)
                    {
                        await next();
                    }
                }
            }, async () =>
            {
                if (next != null)
                {
                    await next();
                }
            });
        }
        /// <summary>
        /// Skips the whole stop after confirmation, with no back action on the stop form.
        /// </summary>
        private void SkipJobOnStopWithOneJob(Job job)
        {
            Confirm("JobDetail_SkipStopConfirm", async ok =>
            {
                if (ok)
                {
                    await CheckStopAfterSkippingJob(job);
                }
            });
        }

        private async Task CheckStopAfterSkippingJob(Job job, Action onBack = null)
        {
            await FDUtil.ShowStopFD(job.ParentStop, "On_Skip", async () =>
            {
                Action skipStop = async () =>
                {
                    await Task.Factory.StartNew(() => Routing.SetSkipForStop(job.ParentStop));
                    TryClosePage(job);
                };

                var stop = job.ParentStop;
                var otherStops = stop.GeoStops.Where(s => s.Id != stop.Id);
                // Unlike the miss paths, the geo-complete form needs at least one other geo stop
                // and lists only stops allowed to send status, without adding this stop.
                if (stop.IsCustomerStop && Config.EnableGeoStops && otherStops.Any() && otherStops.All(s => s.HasFinalStatus || s.Status == RoutingStatus.SKIP))
                {
                    var stops = stop.GeoStops.Where(s => s.OkToSendGeoStopStatus);
                    if (stops.Any())
                    {
                        await ShowGeoCompleteFd(stops.ToList(), job, skipStop);
                    }
                    else skipStop();
                }
                else skipStop();
            }, onBack, false);
        }

        /// <summary>
        /// Shows the geo-complete form for the given stops; cancelling it calls TryClosePage
        /// without returning to the stop list, which refreshes through JobStatusChanged instead.
        /// </summary>
        private async Task ShowGeoCompleteFd(List<Stop> stops, Job jobForClose, Action onSuccess)
        {
            await FieldDataService.ShowFieldDataForms("On_GeoComplete", RouteLevel.Job, stops, onSuccess, () =>
            {
                TryClosePage(jobForClose, false);
            }, false);
        }

        private async Task ServiceExceptionJob(Job job)
        {

            await FDUtil.ShowJobFD(job, "On_Exception", () =>
            {
                // Runs synchronously inside the form completion callback, unlike the other
                // handlers.
                this.Routing.SetExceptionForJob(job);
                JobStatusChanged?.Invoke();
            }, null, false);
        }

        public async Task CheckForAllJobsCompleted(Job job)
        {
            // Completes the stop and closes the page after completion, or just closes or refreshes
            // when jobs remain.
            if (job.ParentStop.AllJobsCompletedOrSkipped)
            {
                await Resolver.Resolve<StopUtil>().SetComplete(job.ParentStop, () => TryClosePage(job), null);
            }
            else
            {
                TryClosePage(job);
            }
        }

        private void Confirm(string msgRscId, Action<bool> onConfirm)
        {
            // Both buttons go to the same callback, with true for OK and false for cancel; the
            // message is passed as a resource id.
            new YesNoDialog
            {
                Title = "JobDetail_StatusMenu",
                Message = msgRscId,
                OnOk = () => onConfirm(true),
                OnCancel = () => onConfirm(false)
            }.Show();
        }

        /// <summary>
        /// Both parts run independently: the end-of-trip sequence may start and the return or
        /// refresh below still runs.
        /// </summary>
        void TryClosePage(Job job, bool returnToStopPage = true)
        {
            if(job.ParentTrip.ParentRoute.ServicedTrip.HasAllStopsCompleted)
            {
                RouteUtil ru = new RouteUtil(this.Container);
                // Order: post-trip safety check, end-of-trip odometer decision, score card,
                // odometer check, end-of-trip route forms, then ending the trip and popping to the
                // root page.
                ru.CheckForPostTripSafetyCheck(job.ParentTrip.ParentRoute, () =>
                {
                    bool checkOd = OdometerUtil.CheckEndTrip(this.Config);
                    Ralbebex.Mobile.Ui.Util.ScoreCardUtil.OpenScoreCard(() =>
                    {
                        this.OdometerService.CheckOdometer(checkOd, Localization.GetString("Odometer_End"), async () =>
                        {
                            await this.FDUtil.ShowRouteFD(job.ParentTrip.ParentRoute, "On_EndOfTrip", () =>
                            {
                                // EndTrip is started without being awaited, so navigation to the
                                // root is queued right away.
                                Task.Factory.StartNew(() => RouteUtil.EndTrip(Routing, job.ParentTrip.ParentRoute, checkOd, false));
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await Navigation.PopToRootAsync();
                                });
                            });
                        }, null);
                    });
                }, null);
            }
            
            // Jobs still at UNKNOWN status cause no navigation or refresh.
            if (job.Status != RoutingStatus.UNKNOWN)
            {
                // Returns to the stop list for reconcile stops, stops with all jobs done or
                // skipped, or skipped stops, unless returnToStopPage is false.
                if ((job.ParentStop.IsReconcileStop || job.ParentStop.AllJobsCompletedOrSkipped || job.ParentStop.Status == RoutingStatus.SKIP) && returnToStopPage)
                {
                    Device.BeginInvokeOnMainThread(() => Navigation.ReturnToPage<StopListPage>(false));
                }
                else
                {
                    JobStatusChanged?.Invoke();
                }
            }      
        }

        public string IdentifyCompleteFD(Job job)
        {
            // Example: not in 2020 mode, scan key defined and not item level, pickup job gives
            // On_ManualComplete; a job type that is neither pickup nor delivery falls through to
            // On_Complete.
            if (!Config.Is2020Mode)
            {
                if (Config.ScanKey.Undefined || Config.ScanKey.IsItemLevel) return "On_Complete";
                else if (StopTypesUtil.IsPickup(job.JobType)) return "On_ManualComplete";
                else if (StopTypesUtil.IsDelivery(job.JobType)) return "On_ManualComplete";
            }
            return "On_Complete";
        }

        /// <summary>
        /// Returns true if the job's current status allows for the selection of the next status.
        /// </summary>
        public bool CanStatusJob(Job job)
        {
            // Null jobs and jobs already in a final status cannot be statused.
            if (job == null || job.HasFinalStatus) return false;

            // A job on an arrived stop (but not completed) can be statused
            var stop = job.ParentStop;
            if (stop.Status == RoutingStatus.ARRIVE)
            {
                // Every item having a known status is enough even if statusing isn't configured; a
                // job with no items also passes because All is true on empty.
                if (job.Items.All(i => i.Status != RoutingStatus.UNKNOWN)) return true;

                // A job can't be statused if status isn't configured
                if (StatusingNotConfigured(job)) return false;

                // Stops of the default stop type need no dependency check; others need their
                // dependency pickups completed.
                if (stop.StopType == default(StopTypes)) return true;
                else if (job.AreDependencyPickupsCompleted) return true;
            }
            // Any stop not arrived ends up here.
            return false;
        }

        public string GetJobStatusLabel(Job job)
        {
            if (job != null)
            {
                // A job can be statused
                if (CanStatusJob(job))
                {
                    return FormatRoutingStatus("JobDetail_StatusChange", job.Status);
                }
                else if (job.ParentStop.Status != RoutingStatus.ARRIVE)
                {
                    // Checked before the final-status case, so a finished job on a stop that isn't
                    // arrived shows the not-on-stop text.
                    return Localization.GetString("Common_NotOnStop");
                }
                else if (job.HasFinalStatus) return FormatRoutingStatus("Common_FinalStatus", job.Status);
                else if (StatusingNotConfigured(job)) return Localization.GetString("JobDetail_StatusingNotConfigured");
                // A job can only be statused if the stop is arrived
                else if (!job.ParentStop.HasFinalStatus) return Localization.GetString("Common_NotOnStop");
                else return FormatRoutingStatus("Common_FinalStatus", job.Status);
            }
            // A null job gives an empty label.
            return "";
        }
        protected string FormatRoutingStatus(string rscId, RoutingStatus status)
        {
            // The status is localized first and then inserted into the resource format.
            return Localization.Format(rscId, Localization.GetEnumString(status));
        }

        public bool StatusingNotConfigured(Job job)
        {
            // Statusing counts as not configured only on non-2020 stops where the exception, miss
            // and skip options are each set to None, so none of them is shown.
            if (job.ParentStop.CompleteOperation == CompleteOperation.Non2020)
            {
                if (Config.ShowException == ShowExceptionMenu.None)
                {
                    if (Config.ShowMiss == MissOption.None)
                    {
                        return Config.ShowSkip == SkipOption.None;
                    }
                }
            }
            return false;
        }
    }
}
