/*
 * Offers driver activities from a popup list. If the current route has activity forms, a Driver
 * Activity entry opens a second list with one entry per distinct activity; otherwise an off-clock
 * entry appears only when off-clock reasons exist. Choosing an activity starts its tracker and
 * shows its form, through mobile forms or the field data UI depending on FDUtil.HasMfForms. When
 * the form completes, a driver activity request is sent with the tracker's data. All members are
 * static; Config is resolved once, FDUtil on every access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Core.Interfaces;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.FieldData.Interfaces;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Views;

namespace Ralbebex.Mobile.Ui.Dialogs
{
    public class DriverActivityDialog
    {
        #region Properties

        private static readonly IConfiguration Config = Resolver.Resolve<IConfiguration>();
        private static FieldDataUtil FDUtil => Resolver.Resolve<FieldDataUtil>();

        #endregion

        public static void AddActivityOption(PopupListDialog dialog)
        {
            // Activities take precedence: when forms exist, the off-clock entry moves into the
            // activity sub-list, so the outer list gets at most one of the two entries.
            if (HasActivities)
            {
                dialog.AddOption("RouteDetail_DriverActivity", ShowActivityDialog);
                return;
            }
            if (ShowOffClockOption)
            {
                dialog.AddOption("RouteDetail_StartOffClock", StartOffClock);
            }
        }

        /// <summary>
        /// True only when a route resolves and yields at least one form, since
        /// GetActivityMobileForms turns an empty list into null.
        /// </summary>
        public static bool HasActivities => GetActivityMobileForms() != null;

        public static bool ShowOffClockOption
        {
            get
            {
                // A new ReasonUtil is built on each read; the result is true when at least one
                // off-clock reason is returned.
                var util = new ReasonUtil(Config);
                return util.GetReasons(ReasonCategory.OffClock).Any();
            }
        }

        protected static void StartOffClock()
        {
            var navigation = Resolver.Resolve<IPageNavigation>();
            var page = Resolver.Resolve<OffClockPage>();
            navigation.PushAsync(page);
        }

        protected static void ShowActivityDialog()
        {
            var dialog = new PopupListDialog
            {
                Title = "RouteDetail_DriverActivity"
            };
            if (ShowOffClockOption)
            {
                dialog.AddOption("RouteDetail_StartOffClock", StartOffClock);
            }
            foreach (var tracker in GetTrackers())
            {
                // Each lambda captures its own tracker, because foreach variables are per
                // iteration, so each entry starts and reports the activity it shows.
                dialog.AddOption(tracker.ActivityLabel, async () => await ShowActivityForm(tracker));
            }
            dialog.Show();
        }

        protected static async Task ShowActivityForm(ActivityTracker tracker)
        {
            var route = Resolver.Resolve<IRoute>();
            // With no resolved route nothing happens, and the tracker is not started.
            if (route != null)
            {
                // Started before the form appears, so OwnerId exists before it is passed to the
                // form, and StartDateTime marks when the activity was chosen.
                tracker.StartActivity();
                if (FDUtil.HasMfForms)
                {
                    // Both branches pass a completion callback that calls ActivityComplete with
                    // this same tracker, so the request reuses its start time, workflow id and
                    // owner id.
                    await FDUtil.ShowRouteMobileForm(route, tracker.OwnerId, "Activity", async () =>
                    {
                        await ActivityComplete(tracker);
                    }, workflowId: tracker.WorkflowId);
                }
                else
                {
                    var mfui = Resolver.Resolve<IFieldDataUiService>();
                    await mfui.ShowFieldDataForm("On_None", RouteLevel.CoreRoute, tracker.ActivityLabel,
                        Routing.Model.Enums.StopTypes.Activity, route, tracker.OwnerId, async () =>
                        {
                            await ActivityComplete(tracker);
                        });
                }
            }
        }

        protected static async Task ActivityComplete(ActivityTracker tracker)
        {
            var routingService = Resolver.Resolve<IRoutingService>();
            await routingService.SendDriverActivityRequest(tracker.StartDateTime, tracker.WorkflowId, tracker.OwnerId);

        }

        #region ActivityTracker

        /// <summary>
        /// Identifies an activity by WorkflowId and ActivityLabel, which lets GetTrackers collapse
        /// duplicate forms; OwnerId and StartDateTime are filled only when the activity starts.
        /// </summary>
        public class ActivityTracker : IEquatable<ActivityTracker>
        {
            public string WorkflowId { get; set; }
            public string ActivityLabel { get; set; }
            public string OwnerId { get; set; }
            public DateTime StartDateTime { get; set; }

            public void StartActivity()
            {
                // An existing OwnerId is kept and only the start time is refreshed; a null one
                // gets a new GUID string.
                if (OwnerId == null)
                {
                    OwnerId = Guid.NewGuid().ToString();
                }
                StartDateTime = DateTime.Now;
            }

            /// <summary>
            /// Explicit interface implementation that the default equality comparer of
            /// HashSet&lt;ActivityTracker&gt; still uses; string.Compare here is culture-sensitive
            /// and treats two nulls as equal.
            /// </summary>
            bool IEquatable<ActivityTracker>.Equals(ActivityTracker other)
            {
                return string.Compare(WorkflowId, other.WorkflowId) == 0
                    && string.Compare(ActivityLabel, other.ActivityLabel) == 0;
            }

            /// <summary>
            /// Combines the same two fields that Equals compares, with 0 standing in for a null
            /// field.
            /// </summary>
            public override int GetHashCode()
            {
                return (WorkflowId?.GetHashCode() ?? 0) ^ (ActivityLabel?.GetHashCode() ?? 0);
            }
        }

        #endregion

        #region Protected Methods

        protected static List<ActivityTracker> GetTrackers()
        {
            var forms = GetActivityMobileForms();
            // In mobile-forms mode the forms are first reduced to one per WorkflowId.
            if (FDUtil.HasMfForms)
            {
                forms = forms.DistinctBy(f => f.WorkflowId).ToList();
            }
            // The set drops trackers that are equal by WorkflowId and label; in field-data mode
            // this is the only deduplication. The returned order follows the set, not the form
            // list.
            var hashMap = new HashSet<ActivityTracker>();
            foreach (var form in forms)
            {
                hashMap.Add(new ActivityTracker
                {
                    WorkflowId = form.WorkflowId,
                    ActivityLabel = FDUtil.HasMfForms
                        ? form.ActivityLabel
                        : form.Name
                });
            }
            return hashMap.ToList();
        }

        protected static List<IFieldDataForm> GetActivityMobileForms()
        {
            List<IFieldDataForm> forms = null;
            var route = Resolver.Resolve<IRoute>();
            if (route != null)
            {
                // Mobile forms are looked up by route id alone; otherwise the optional core-route
                // forms of the Activity stop type are used.
                forms = FDUtil.HasMfForms
                    ? FDUtil.GetActivityMobileForms(route.RouteId)
                    : FDUtil.GetOptionalForms(RouteLevel.CoreRoute, StopTypes.Activity, route.RouteId);
                // An empty result becomes null so callers need only test for null; null is also
                // returned when no route resolves.
                if (forms != null && forms.Count == 0)
                {
                    forms = null;
                }
            }
            return forms;
        }

        #endregion
    }
}
