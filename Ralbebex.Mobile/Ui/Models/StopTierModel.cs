/*
 * Adapts one routing Stop into a row model for a swipe list. The Stop constructor sets the stop's
 * alert timers and stores it; display properties then read the Stop, the configuration and
 * resolved services each time they are read. Text lines come from configured property expressions
 * through StopCellLine and GetStopProperty, and fall back to the title and address built from the
 * stop. Times, distances, colours and icons are recomputed on each read, while the cell-line list,
 * configurable rows and job summaries are built on first access and kept for the life of the
 * instance. JobSummary and JobSummaryMap group the stop's jobs by job type for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Ralbebex.Mobile.Core.ViewModels;

using Ralbebex.Mobile.Ui.Core.Extensions;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.Persistence.FieldData.Utils;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Scripts;
using Ralbebex.Mobile.UiControls.Enums;
using Ralbebex.Mobile.UiControls.Interfaces;

using GARVEVEX.Foundation.Core;
using GARVEVEX.Foundation.Core.Enums;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Geolocation.Interfaces;

using Xamarin.Forms;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Ui.Converters;
using Ralbebex.Mobile.FieldData.Entities;
using System.Text;

namespace Ralbebex.Mobile.Ui.Models
{
    /// <summary>
    /// Sorting uses the stop Sequence instead of the base MainText comparison, and both TierId and
    /// HashKey expose the stop Id.
    /// </summary>
    public class StopTierModel : SwipeTierModelBase, ICacheableSwipeTierModel
    {
        #region Fields

        /// <summary>
        /// Set only by the Stop constructor. The parameterless constructor leaves this and
        /// PropertyExtractor unset, so members that read them need an instance built with a stop.
        /// </summary>
        public Stop Stop;

        private IApplicationInfo _appInfo;
        /// <summary>
        /// Built lazily by StopCellLine from the non-empty configured cell-line expressions. Blank
        /// entries are dropped, so later lines move up over them.
        /// </summary>
        private List<string> cellLine;
        /// <summary>
        /// Cached by ConfigurableRows on first read, so configuration read after that point does
        /// not change this instance's rows.
        /// </summary>
        private ConfigurableRowValueList _configurableRows;
        /// <summary>
        /// Built once by BuildJobSummaryList. After the first read it holds an empty list rather
        /// than null when the stop has no jobs.
        /// </summary>
        private List<JobSummary> _jobSummaryList;
        #endregion

        private ExprPropertyExtractor PropertyExtractor { get; }

        #region ctor

        public StopTierModel()
        {
        }

        public StopTierModel(Stop stop)
        {
            // Alert timers are set from the configured tolerance percentage before the stop is
            // stored.
            StopUtil.SetAlertTimers(stop, Config.TimeTolerancePercent);
            Stop = stop;
            // Resolved once and used by GetStopProperty and BuildTimeLabel to evaluate configured
            // expressions against the stop.
            PropertyExtractor = Resolver.Resolve<Routing.Model.Scripts.ExprPropertyExtractor>();
        }

        #endregion

        #region Overrides of SwipeTierModelBase

        public override object DataObj => Stop;
        public override string TierId => Stop.Id;

        public override SwipeListCellLayoutType CellLayoutType => SwipeListCellLayoutType.STOPTIERMODEL;

        public override bool HasDraftFD => FDFormInstanceUtil.HasDrafts(Stop, FDFormInstanceType.FormSet);

        public override bool HasDraftOptionalForms
        {
            get
            {
                // Stop-level optional-form drafts return true at once. Otherwise each job is
                // wrapped in a temporary JobTierModel to reuse its draft check, and Any stops at
                // the first job that has drafts.
                if (FDFormInstanceUtil.HasDrafts(Stop, FDFormInstanceType.OptionalForm))
                    return true;

                List<Job> jobs = Stop.Jobs;
                if (jobs == null)
                    return false;

                return jobs.Any(j => new JobTierModel(j).HasDraftOptionalForms);
            }
        }

        /// <summary>
        /// Branches are checked in priority order: drafts, load cart, unload cart, NEW status, then
        /// geosense arrive or en route. The first match wins, so a NEW stop with drafts still gets
        /// the draft colour. The geosense service is resolved on every read, even when an earlier
        /// branch matches.
        /// </summary>
        protected override string BackgroundColorKey
        {
            get
            {
                IGeosenseService geosenseService = Resolver.Resolve<IGeosenseService>();
                var key = base.BackgroundColorKey;

                // HasAnyDrafts is false outside delivery mode, so outside that mode drafts never
                // pick this colour.
                if (HasAnyDrafts)
                {
                    key = "HasDraftFormBackgroundColor";
                }
                else if (Stop.IsLoadCartMember)
                {
                    key = "LoadCartStopBackgroundColor";
                }
                else if (Stop.IsUnloadCartMember)
                {
                    key = "UnloadCartStopBackgroundColor";
                }
                else if (Stop.Status == RoutingStatus.NEW)
                {
                    key = "NewStopBackgroundColor";
                }
                else if (geosenseService.IsStopToBeArrivedOrEnroutedAt(Stop))
                {
                    key = "GeosensingStopBackgroundColor";
                }

                return key;
            }
        }

        protected IApplicationInfo AppInfo
        {
            get
            {
                // Resolved on first use and reused afterwards.
                if (_appInfo == null)
                {
                    _appInfo = Resolver.Resolve<IApplicationInfo>();
                }
                return _appInfo;
            }
        }

        public override bool IsSwipeGestureDisabled => false;

        public override string UncheckedImageName
        {
            get
            {
                // Depot checks run in the order start, final, intermediate, and any other stop
                // gets the generic icon.
                if (Stop.IsStartDepot)
                    return "Depot_start.png";

                if (Stop.IsFinalDepot)
                    return "Depot_end.png";

                if (Stop.IsIntermediateDepot)
                    return "Depot_recharge.png";

                return "Stop.png";
            }
        }

        public override string CheckedImageName
        {
            get { return Stop.IsDepot ? "DepotSolid_checked.png" : "Stop_checked.png"; }
        }

        public override string IconText
        {
            get
            {
                // Start and final depots show no number. If the trip has a start depot, the raw
                // Sequence is shown; otherwise Sequence + 1 is shown. For example, sequence 2
                // shows "2" with a start depot and "3" without one.
                if (Stop.IsStartOrFinalDepot)
                    return null;

                if (Stop.ParentTrip.StartDepot != null)
                    return Stop.Sequence.ToString();

                return (Stop.Sequence + 1).ToString();
            }
        }

        private string GetStopProperty(string key, string defaultValue = null)
        {

            // A blank key uses defaultValue, or an empty string when defaultValue is null;
            // otherwise the key is evaluated as an expression on the stop. Either result is passed
            // through Decrypter.Decrypt before it is returned.
            var tmp = string.IsNullOrWhiteSpace(key)
                ? defaultValue ?? string.Empty
                : PropertyExtractor.GetValue(Stop, key);

            return Decrypter.Decrypt(tmp);

        }

        /// <summary>
        /// When no cell line is configured, the main line falls back to the title from GetTitle.
        /// </summary>
        public override string MainText => GetStopProperty(StopCellLine(1), GetTitle(Stop, Localization));

        public override bool MainTextItalic => Stop.IsUnloadCartMember || Stop.IsLoadCartMember ? true : false;

        public override FontAttributes MainTextFontAttr
        {
            get
            {
                FontAttributes attribute = FontAttributes.Bold;

                if (MainTextItalic)
                {
                    attribute |= FontAttributes.Italic;
                }

                return attribute;
            }
        }

        public override string InfoText1 =>
            GetStopProperty(StopCellLine(2), string.IsNullOrEmpty(StopCellLine(1)) ? StopUtil.BuildStopAddressStreet(Stop, Localization) : null);

        /// <summary>
        /// The city address is the fallback under the same rule as InfoText1.
        /// </summary>
        public override string InfoText2 =>
            GetStopProperty(StopCellLine(3), string.IsNullOrEmpty(StopCellLine(1)) ? StopUtil.BuildStopAddressCity(Stop, Localization) : null);

        public override string OptionalText1 => GetStopProperty(StopCellLine(4));

        public override string OptionalText2 => GetStopProperty(StopCellLine(5));


        /// <summary>
        /// order is 1-based and must be at least 1. Indexing works on the compacted list: with
        /// Line1 blank and Line2 set, StopCellLine(1) returns Line2's expression.
        /// </summary>
        private string StopCellLine(int order)
        {
            if (cellLine == null)
                cellLine = new List<string>()
                    {
                        Config.StopCellLine1,
                        Config.StopCellLine2,
                        Config.StopCellLine3,
                        Config.StopCellLine4,
                        Config.StopCellLine5
                    }
                    .Where(l => !string.IsNullOrEmpty(l))
                    .ToList(); // Get all lines that aren't empty.

            // An order beyond the configured line count gives an empty key, which GetStopProperty
            // treats as "use the default".
            if (order > cellLine.Count)
                return string.Empty;

            return cellLine.ElementAt(order - 1); // Fetch data to show.
        }


        /// <summary>
        /// Shows the not-started text until the route's trip has started, then an empty string.
        /// </summary>
        public override string TripStarted => !Stop.ParentTrip.ParentRoute.IsTripStarted ? Localization.GetString("Common_TripNotStarted") : string.Empty;

        public override bool StopVoided => Stop.StopVoided;

        /// <summary>
        /// A new AvailableStatusesForStop is built on each read, and the status can change only if
        /// it yields at least one status.
        /// </summary>
        public override bool CanChangeStatus => new AvailableStatusesForStop(Stop, Config, Resolver.Resolve<StopUtil>()).Any();

        protected override bool IsHighlighted => Stop.Highlighted;

        /// <summary>
        /// Orders by ascending Sequence. A null argument or one that is not a StopTierModel returns
        /// -1, placing this model before it.
        /// </summary>
        public override int CompareTo(object obj)
        {
            StopTierModel temp = (obj as StopTierModel);
            if (temp == null)
                return -1;

            if (Stop.Sequence == temp.Stop.Sequence)
                return 0;

            return Stop.Sequence < temp.Stop.Sequence ? -1 : 1;
        }

        public object HashKey => Stop.Id;

        /// <summary>
        /// The unit comes from configuration; any setting other than kilometre or mile gives empty
        /// text.
        /// </summary>
        public string ProjectedDistance
        {
            get
            {
                if (Config.StopShowProjectedDistance == ShowProjectDistance.Kilometer)
                    return ProjectedDistanceKM;

                if (Config.StopShowProjectedDistance == ShowProjectDistance.Mile)
                    return ProjectedDistanceMiles;

                return String.Empty;
            }
        }

        public string ProjectedDistanceKM
        {
            get
            {
                // A negative distance means unknown and gives empty text. Below 1 km the value is
                // fetched again in metres and rounded, so 0.42 km shows about 420 m. Otherwise
                // kilometres are shown to two decimals, so 3.456 shows 3.46.
                var dist = DistanceToStop(DistanceUnits.Kilometer);
                if (dist < 0.0) return String.Empty;
                return dist < 1.0 ? ProjectedDistanceMeters : Localization.Format("Common_DistanceUnitKiloMeters", Math.Round(dist, 2));
            }
        }

        public string ProjectedDistanceMeters
        {
            get
            {
                // Rounded to whole metres; a negative value gives empty text.
                var dist = DistanceToStop(DistanceUnits.Meter);
                return dist < 0 ? String.Empty : Localization.Format("DistanceUnit_Meter", Math.Round(dist));
            }
        }

        public string ProjectedDistanceMiles
        {
            get
            {
                // Below 0.1 mile the value is fetched again in feet, so 0.05 mi shows about 264
                // ft. Otherwise miles are shown to two decimals.
                var dist = DistanceToStop(DistanceUnits.Miles);
                if (dist < 0.0) return String.Empty;
                return dist < 0.1 ? ProjectedDistanceFeet : Localization.Format("Common_DistanceUnitMiles", Math.Round(dist, 2));
            }
        }
        public string ProjectedDistanceFeet
        {
            get
            {
                var dist = DistanceToStop(DistanceUnits.Feet);
                return dist < 0 ? String.Empty : Localization.Format("DistanceUnit_Feet", Math.Round(dist));
            }
        }
        private double DistanceToStop(DistanceUnits distanceUnits)
        {
            // Both services are resolved and the current position is read on every call. Each
            // distance property, including the metre and feet fallbacks, therefore does its own
            // lookup in the requested unit.
            return Resolver.Resolve<IGeosenseService>().DistanceTo(Stop, Resolver.Resolve<IPositionService>().GetPosition(), distanceUnits);
        }

        #region Arrive/Depart Time

        /// <summary>
        /// ArriveTime uses StopCellTime1 as its key and StopCellTime2 as the alternate; DepartTime
        /// swaps the two.
        /// </summary>
        public override string ArriveTime =>
            BuildTimeLabel(Config.StopCellTime1, Config.StopCellTime2, PlannedArriveTime, ProjectedArriveTime);

        public override Color ArriveTimeStatusTextColor
        {
            get
            {
                // The text turns red only when time alerts are on, the stop is neither arrived nor
                // in a final status, and the planned or projected arrival, as chosen by the alert
                // mode, has passed. In every other case the theme text colour is used.
                if (Config.TimeBasedAlert != TimeBaseAlert.None &&
                    Stop.Status != RoutingStatus.ARRIVE &&
                    !Stop.HasFinalStatus)
                {
                    TargetTimeStatus arriveTimeStatus = Config.TimeBasedAlert == TimeBaseAlert.Planned ? PlannedArriveTimeStatus : ProjectedArriveTimeStatus;
                    if (arriveTimeStatus == TargetTimeStatus.Late)

                        return Color.Red;
                }
                return App.GetResourceColor("TextColor");
            }
        }
        public TargetTimeStatus ArriveTimeStatus =>
            Config.TimeBasedAlert == TimeBaseAlert.Planned ? PlannedArriveTimeStatus : ProjectedArriveTimeStatus;
        public string PlannedArriveTime => Localization.FormatTime(Stop.PlannedArrive, false);

        /// <summary>
        /// Late means the time is at or before the current local time, so a stop planned for
        /// exactly now already counts as late.
        /// </summary>
        public TargetTimeStatus PlannedArriveTimeStatus => Stop.PlannedArrive <= DateTime.Now ? TargetTimeStatus.Late : TargetTimeStatus.OnTime;

        /// <summary>
        /// Visible unless the formatted time equals the localized not-applicable text.
        /// </summary>
        public bool PlannedArriveTimeIsVisible => PlannedArriveTime != Localization.GetString("Common_NotApplicable");

        public override string DepartTime => BuildTimeLabel(Config.StopCellTime2, Config.StopCellTime1, PlannedDepartTime, ProjectedDepartTime);

        private string BuildTimeLabel(string key, string altKey, string plannedTime, string projectedTime)
        {
            string time;
            if (!string.IsNullOrWhiteSpace(key))
            {
                try
                {
                    // The bare catch turns any lookup or DateTime.Parse failure, including a null
                    // value, into not-applicable text.
                    time = Localization.FormatTime(DateTime.Parse(PropertyExtractor.GetValueFromStop(Stop, key)), false);
                }
                catch
                {
                    time = Localization.GetString("Common_NotApplicable");
                }
            }
            else if (!string.IsNullOrWhiteSpace(altKey) || !string.IsNullOrEmpty(StopCellLine(1)))
            {
                time = Localization.GetString("Common_NotApplicable");
            }
            else if (Config.TimeBasedAlert != TimeBaseAlert.Planned)
            {
                time = projectedTime;
            }
            else
            {
                time = plannedTime;
            }

            return time;
        }

        /// <summary>
        /// Uses the same planned-versus-projected choice as ArriveTimeStatus.
        /// </summary>
        public TargetTimeStatus DepartTimeStatus =>
            Config.TimeBasedAlert == TimeBaseAlert.Planned ? PlannedDepartTimeStatus : ProjectedDepartTimeStatus;
        public string PlannedDepartTime => Localization.FormatTime(Stop.PlannedDepart, false);
        public TargetTimeStatus PlannedDepartTimeStatus => Stop.PlannedDepart <= DateTime.Now ? TargetTimeStatus.Late : TargetTimeStatus.OnTime;
        public bool PlannedDepartTimeIsVisible => PlannedDepartTime != Localization.GetString("Common_NotApplicable");

        public string ProjectedArriveTime => Localization.FormatTime(Stop.ProjectedArrive, false);
        public TargetTimeStatus ProjectedArriveTimeStatus => Stop.ProjectedArrive <= DateTime.Now ? TargetTimeStatus.Late : TargetTimeStatus.OnTime;
        public bool ProjectedArriveTimeIsVisible => ProjectedArriveTime != Localization.GetString("Common_NotApplicable");

        public string ProjectedDepartTime => Localization.FormatTime(Stop.ProjectedDepart, false);
        public TargetTimeStatus ProjectedDepartTimeStatus => Stop.ProjectedDepart <= DateTime.Now ? TargetTimeStatus.Late : TargetTimeStatus.OnTime;
        public bool ProjectedDepartTimeIsVisible => ProjectedDepartTime != Localization.GetString("Common_NotApplicable");
        public bool DepartTimeIsVisible => DepartTime != Localization.GetString("Common_NotApplicable");

        public bool ArriveTimeIsVisible => ArriveTime != Localization.GetString("Common_NotApplicable");

        /// <summary>
        /// The Formatter receives the alert mode together with both the window open text and the
        /// earliest time.
        /// </summary>
        public string EarliestTime => Formatter.FormatAlertOpenTime(Config.TimeBasedAlert, Stop.Open, Stop.EarliestTime);

        public string LatestTime => Formatter.FormatAlertCloseTime(Config.TimeBasedAlert, Stop.Close, Stop.LatestTime);

        /// <summary>
        /// Visible when at least one of the four driver or delivery values is not the
        /// not-applicable text.
        /// </summary>
        public bool MerchandiserDriverTimesIsVisible =>
            DriverProjectedDelivery != Localization.GetString("Common_NotApplicable") ||
            DriverProjectedDepart != Localization.GetString("Common_NotApplicable") ||
            DeliveryPlannedServiceTime != Localization.GetString("Common_NotApplicable") ||
            DeliveryServiceTime != Localization.GetString("Common_NotApplicable");

        public bool MerchandiserTimesIsVisible =>
            ProjectedArriveTime != Localization.GetString("Common_NotApplicable") ||
            PlannedServiceTime != Localization.GetString("Common_NotApplicable");

        public bool OpenInfoIsVisible
        {
            get
            {
                // TimeWindow checks only the open text, Projected checks only whether EarliestTime
                // is valid, and any other mode accepts either.
                switch (Config.TimeBasedAlert)
                {
                    case TimeBaseAlert.TimeWindow:
                        return !string.IsNullOrEmpty(Stop.Open);
                    case TimeBaseAlert.Projected:
                        return Stop.EarliestTime.IsValidDateTime();
                    default:
                        return !string.IsNullOrEmpty(Stop.Open) || Stop.EarliestTime.IsValidDateTime();
                }
            }
        }

        public bool CloseInfoIsVisible
        {
            get
            {
                // Mirrors OpenInfoIsVisible, using Close and LatestTime.
                switch (Config.TimeBasedAlert)
                {
                    case TimeBaseAlert.TimeWindow:
                        return !string.IsNullOrEmpty(Stop.Close);
                    case TimeBaseAlert.Projected:
                        return Stop.LatestTime.IsValidDateTime();
                    default:
                        return !string.IsNullOrEmpty(Stop.Close) || Stop.LatestTime.IsValidDateTime();
                }
            }
        }

        public string DriverProjectedDelivery => Localization.FormatTime(Stop.DriverProjectedDelivery, false);
        public string DriverProjectedDepart => Localization.FormatTime(Stop.DriverProjectedDepart, false);

        public string DeliveryPlannedServiceTime => Localization.FormatMinutes(Stop.DeliveryPlannedServiceTime);

        public string DeliveryServiceTime => Localization.FormatMinutes(Stop.DeliveryServiceTime);

        public string PlannedServiceTime => Localization.FormatMinutes(Stop.PlannedServiceTime);
        #endregion

        /// <summary>
        /// A null comment becomes empty; otherwise surrounding whitespace is trimmed.
        /// </summary>
        public string Comment => Stop.Comment != null ? Stop.Comment.Trim() : "";
        /// <summary>
        /// Always Sequence + 1, unlike IconText, which drops the + 1 when the trip has a start
        /// depot.
        /// </summary>
        public int StopNumber => Stop.Sequence + 1;

        public override RoutingStatus Status => Stop.Status;
        public override string StatusText
            {
                get
                {
                    // If both cart flags are set, the unload suffix takes precedence.
                    string getStatusSuffix ()
                    {
                        if (Stop.IsUnloadCartMember)
                            return Localization.GetString ("RoutingStatus_UnloadCartSuffix");
                        else if (Stop.IsLoadCartMember)
                            return Localization.GetString ("RoutingStatus_LoadCartSuffix");
                        else
                            return string.Empty;
                    }

                    return Localization.GetEnumString (Stop.Status) + getStatusSuffix (); 
                }
            }

        public string PhoneNumber => Stop.PhoneNumber;

        /// <summary>
		/// Gets a list of configurable rows.
		/// </summary>
        public override ConfigurableRowValueList ConfigurableRows
        {
            get
            {
                // The five configured optional rows are added in order, each evaluated against
                // this stop by a freshly resolved extractor.
                if (_configurableRows == null)
                {
                    _configurableRows = new ConfigurableRowValueList(Resolver.Resolve<ExprPropertyExtractor>());
                    _configurableRows.Add(Config.StopOptionalRow1, Stop);
                    _configurableRows.Add(Config.StopOptionalRow2, Stop);
                    _configurableRows.Add(Config.StopOptionalRow3, Stop);
                    _configurableRows.Add(Config.StopOptionalRow4, Stop);
                    _configurableRows.Add(Config.StopOptionalRow5, Stop);
                }
                return _configurableRows;
            }
        }

        #endregion

        /// <summary>
        /// Left-to-right swipe is always off for stops, while IsSwipeGestureDisabled stays false,
        /// so swiping as a whole remains enabled.
        /// </summary>
        public override bool DisableLeftToRightSwipeGesture
        {
            get { return true; }
        }

        public List<JobSummary> JobSummaryList
        {
            get
            {
                // The list is built on first read and the same instance is returned afterwards, so
                // later changes to the stop's jobs are not reflected.
                BuildJobSummaryList();
                return _jobSummaryList;
            }
        }

        private void BuildJobSummaryList()
        {
            if (_jobSummaryList == null)
            {
                _jobSummaryList = new List<JobSummary>();
                if (Stop.HasJobs)
                {
                    JobSummaryMap map = new JobSummaryMap();
                    // Jobs are grouped by JobType, and the list follows the map's enumeration
                    // order.
                    Stop.Jobs.ForEach(job => AddToJobSummaryMap(map, job));
                    map.Values.ForEach(js => _jobSummaryList.Add(js));
                }
            }
        }

        private void AddToJobSummaryMap(JobSummaryMap map, Job job)
        {
            JobSummary js = null;
            // The first job of a type creates its summary. Every job adds 1 to JobCount and, when
            // it has items, adds its item count to ItemCount. Two jobs of one type with 3 and 2
            // items give JobCount 2 and ItemCount 5.
            if (!map.TryGetValue(job.JobType, out js))
            {
                js = new JobSummary();
                js.JobType = job.JobType;
                map.Add(job.JobType, js);
            }

            js.JobCount++;
            if (job.HasItems)
                js.ItemCount += job.Items.Count;
        }

        #region Static members

        /// <summary>
        /// Gets the stop or depot title for display purposes
        /// </summary>        
        public static string GetTitle(IStopInfo stop, ILocalizationService localization)
        {
            // A null stop gives an empty title.
            if (stop == null)
                return string.Empty;

            // Start with getting the Stop name.
            string title = Resolver.Resolve<IFieldEncryptionService>().Decrypt(stop.StopName);

            // With no decrypted name, breaks use the localized stop type, other non-depots use
            // StopId, and depots stay empty until the next step.
            if (string.IsNullOrEmpty(title))
            {
                if (stop.IsBreak)
                    title = localization.GetEnumString(stop.StopType);
                else if (!stop.IsDepot)
                    title = stop.StopId;
            }

            // A depot title becomes either the bare type name or the name combined with the type
            // through the StopPage_Depot format.
            if (stop.IsDepot)
            {
                string stopTypeName = localization.GetEnumString(stop.StopType);
                if (string.IsNullOrEmpty(title))
                    title = stopTypeName;
                else
                    title = localization.Format("StopPage_Depot", title, stopTypeName);
            }

            return title;
        }

        #endregion

        /// <summary>
        /// Each call creates new ItemTierModel wrappers; a null item list gives an empty list.
        /// </summary>
        public List<ItemTierModel> Items()
        {
            if (Stop.Items != null)
            {
                return Stop.Items.Select(item => new ItemTierModel(item)).ToList();
            }
            else
            {
                return new List<ItemTierModel>();
            }
        }
    }

    /// <summary>
    /// Holds totals for one job type within one stop.
    /// </summary>
    public class JobSummary
    {
        public StopTypes JobType { get; set; }
        public int JobCount { get; set; }
        public int ItemCount { get; set; }
    }

    /// <summary>
    /// Keyed by job type, so each type gets exactly one summary.
    /// </summary>
    public class JobSummaryMap : Dictionary<StopTypes, JobSummary>
    {
    }
}
