/*
 * Builds display text and new job objects for the routing UI from a job's items, its stops and the
 * app configuration. The text helpers fill named resource keys through the localization service's
 * Format. BeginRequired and GetDependentJobText get their services from the Resolver on each call.
 * CreateJobToAdd makes an added job in ARRIVE status, and GetJobType derives its type from the
 * parent stop.
 */
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Controls;
using System;
using System.Linq;
using System.Text;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class JobUtil
    {
        /// <summary>
        /// A job without items gets empty text. Otherwise the key is filled with the finished and
        /// total counts, so a job with 5 items, 2 of them finished, passes 2 and 5.
        /// </summary>
        public static string GetItemsCountInfo(Job job, ILocalizationService localization)
        {
            if (!job.HasItems)
            {
                return string.Empty;
            }

            var itemCountInfo = localization.Format(
                "Common_ItemCountInfo",
                job.Items.Count(i => i.HasFinishedStatus),
                job.Items.Count);
            return itemCountInfo;
        }

        /// <summary>
        /// Takes the same counts as GetItemsCountInfo but fills the short resource key.
        /// </summary>
        public static string GetItemsCountInfoShort(Job job, ILocalizationService localization)
        {
            if (!job.HasItems)
                return string.Empty;

            return localization.Format(
                "Common_ItemCountInfoShort",
                job.Items.Count(i => i.HasFinishedStatus),
                job.Items.Count);
        }

        /// <summary>
        /// True only in delivery mode when service time must be captured either on an item marked
        /// finished or on job done. Any other capture setting returns false.
        /// </summary>
        public static bool BeginRequired()
        {
            var Config = Resolver.Resolve<IConfiguration>();
            return Config.IsDeliveryMode
                   &&
                   (Config.JobServiceTime == CaptureJobServiceTime.RequiredOnItemMarkedFinished ||
                    Config.JobServiceTime == CaptureJobServiceTime.RequiredOnJobDone);
        }

        /// <summary>
        /// Searches linearly for an exact string match on the id. A null stop, a stop without jobs,
        /// or no match all return null.
        /// </summary>
        public static Job GetJobById(Stop stop, string jobId)
        {
            if (stop == null || !stop.HasJobs) return null;
            foreach (var job in stop.Jobs)
            {
                if (job.JobId == jobId)
                {
                    return job;
                }
            }
            return null;
        }

        /// <summary>
        /// An item under a job takes the job overload. An item without a parent job falls back to
        /// its stop's name as stored.
        /// </summary>
        public static string GetDependentJobText(Item item, ILocalizationService localization)
        {
            if (item.ParentJob != null)
            {
                return GetDependentJobText(item.ParentJob, localization);
            }

            return item.ParentStop.StopName;
        }

        public static string GetDependentJobText(Job job, ILocalizationService localization)
        {
            var fieldEncryptionService = Resolver.Resolve<IFieldEncryptionService>();
            if (job.DependentStops != null && job.DependentJobs.Count > 0)
            {
                // Pickup wording is used when the job type is a pickup or the parent stop's type
                // equals the enum's default value. Otherwise delivery wording is used.
                bool isPickupJob = job.JobType.IsPickup() || job.ParentStop.StopType == default(StopTypes);
                var stringBuilder = new StringBuilder();
                foreach (var stop in job.DependentStops)
                {
                    // Decrypted names are joined with a comma after the first, so stops A and B
                    // become "A, B".
                    if (stringBuilder.Length > 0)
                    {
                        stringBuilder.Append(", ").Append(fieldEncryptionService.Decrypt(stop.StopName));
                        continue;
                    }
                    stringBuilder.Append(fieldEncryptionService.Decrypt(stop.StopName));
                }
                // An empty builder returns null rather than an unfilled phrase.
                return stringBuilder.Length <= 0 ? null : localization.Format(isPickupJob ? "Common_PickupFor" : "Common_DeliverTo", stringBuilder);
            }

            // A job without dependents is labelled with its parent stop's decrypted name.
            return fieldEncryptionService.Decrypt(job.ParentStop.StopName);
        }

        public static Job CreateJobToAdd(IRoute route, Stop parentStop, ILocalizationService localization)
        {
            // One GUID serves as both the id and the value filled into the generated name, so the
            // two always match.
            var newJobId = Guid.NewGuid().ToString();
            var newJobName = localization.Format("AddJob_GeneratedName", newJobId);
            var job = new Job {
                JobName = newJobName,
                JobId = newJobId,
                Added = true,
                Status = RoutingStatus.ARRIVE,
                JobType = GetJobType(parentStop),
                ParentStop = parentStop
            };

            return job;
        }

        /// <summary>
        /// Delivery, door and live-unload stops get pickup jobs, and special stops get dump jobs.
        /// Every other stop type is copied unchanged.
        /// </summary>
        private static StopTypes GetJobType(Stop parentStop)
        {
            switch (parentStop.StopType)
            {
                case StopTypes.DELIVERY:
                case StopTypes.Door:
                case StopTypes.LiveUnload:
                    return StopTypes.PICKUP;

                case StopTypes.Special:
                    return StopTypes.Dump;
            }

            return parentStop.StopType;
        }
    }
}
