/*
 * Adapts a routing Job into a row for the swipe list. It supplies texts, icons, header times, a
 * configurable title, sort order, scan matching and child item rows, drawing on the job, its
 * parent stop and the base class's Config. Text properties use configured keys looked up through
 * the property extractor. The built-in fallbacks are used only when no job cell key is configured.
 * The cell key list and the configurable rows are built once per instance. Job.ParentStop is
 * dereferenced by Open, Close and MainTitle, so it must be set.
 */
using System;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.FieldData.Entities;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Scripts;
using Ralbebex.Mobile.Ui.Converters;
using Ralbebex.Mobile.Ui.Extensions;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.UiControls.Enums;
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.UnityExt;
using Xamarin.Forms;
using Resource = Ralbebex.Mobile.Ui.Strings.Resource;
using Ralbebex.Mobile.Ui.Interfaces;
using Ralbebex.Mobile.UiControls.Interfaces;
using Ralbebex.Mobile.Persistence.FieldData.Utils;

namespace Ralbebex.Mobile.Ui.Models
{
    public class JobTierModel : SwipeTierModelBase, ICacheableSwipeTierModel
    {
        #region Constructor

        public JobTierModel(Job job)
        {
            Job = job;
        }

        #endregion

        public Job Job { get; set; }
        /// <summary>
        /// Both helpers are resolved once per instance, when it is created.
        /// </summary>
        protected ExprPropertyExtractor PropExtractor { get; } = Resolver.Resolve<ExprPropertyExtractor>();
        protected FieldDataUtil FDUtil { get; } = Resolver.Resolve<FieldDataUtil>();
        #region Common
        public override SwipeListCellLayoutType CellLayoutType
        {
            get { return SwipeListCellLayoutType.JOBTIERMODEL; }
        }

        public override object DataObj
        {
            get { return Job; }
        }

        public override string TierId
        {
            get { return Job.Id; }
        }

        public bool IsNotPending
        {
            get { return Job.Status.NotPending(); }
        }

        #region Image Icons

        public override bool HasDraftFD
        {
            get { return FDFormInstanceUtil.HasDrafts(Job, FDFormInstanceType.MandatoryForm); }
        }

        /// <summary>
        /// Also true when any child item has optional drafts. This builds a fresh ItemTierModel
        /// list through Items on each read.
        /// </summary>
        public override bool HasDraftOptionalForms
        {
            get
            {
                return FDFormInstanceUtil.HasDrafts(Job, FDFormInstanceType.OptionalForm)
                    || Items.Any(i => i.HasDraftOptionalForms);
            }
        }

        protected override bool IsHighlighted
        {
            get { return Job.Highlighted; }
        }

        /// <summary>
        /// Icons for jobs with no dependent jobs are plain job icons. For a single dependent job
        /// they are double-ended icons, and for more they are multitask icons. The "Plus" variants
        /// are used when any dependent job has field data for the action that matches its status.
        /// Delivery or pickup is chosen by job type, and GetServiceLevelImage picks the item-only
        /// variant.
        /// </summary>
        public override string UncheckedImageName
        {
            get
            {
                string imageName = string.Empty;
                // A null dependent job list counts as zero, which selects the plain icons.
                int dependentJobsCount = Job.DependentJobs?.Count ?? 0;
                if (dependentJobsCount == 0)
                {
                    imageName = Job.JobType.IsDelivery() ?
                        GetServiceLevelImage("Job_delivery.png", "Job_delivery_item.png") :
                        GetServiceLevelImage("Job_pickup.png", "Job_pickup_item.png");
                }
                else
                {
                    // Null entries are skipped. A status with no mapped action passes null to
                    // JobDependentFDExist.
                    if (Job.DependentJobs.Any(j => j != null && FDUtil.JobDependentFDExist(j, getActionFromStatus(j.Status))))
                    {
                        if (dependentJobsCount == 1)
                        {
                            imageName = Job.JobType.IsDelivery() ?
                                GetServiceLevelImage("DoubleEndedDeliveryPlus.png", "Job_de_delivery_item.png") :
                                GetServiceLevelImage("DoubleEndedPickupPlus.png", "Job_de_pickup_item.png");
                        }
                        else
                        {
                            imageName = Job.JobType.IsDelivery() ?
                                GetServiceLevelImage("MultitaskDeliveryPlus.png", "Job_mt_delivery_item.png") :
                                GetServiceLevelImage("MultitaskPickupPlus.png", "Job_mt_pickup_item.png");
                        }
                    }
                    else
                    {
                        if (dependentJobsCount == 1)
                        {
                            imageName = Job.JobType.IsDelivery() ?
                                GetServiceLevelImage("DoubleEndedDelivery.png", "Job_de_delivery_item.png") :
                                GetServiceLevelImage("DoubleEndedPickup.png", "Job_de_pickup_item.png");
                        }
                        else
                        {
                            imageName = Job.JobType.IsDelivery() ?
                                GetServiceLevelImage("MultitaskDelivery.png", "Job_mt_delivery_item.png") :
                                GetServiceLevelImage("MultitaskPickup.png", "Job_mt_pickup_item.png");
                        }
                    }
                }
                return imageName;
            }
        }

        /// <summary>
        /// Returns the item-only image only when the job has no service level and the route is
        /// completed per item; every other case gets the job-and-item image.
        /// </summary>
        string GetServiceLevelImage(string jobAndItemLevel, string justItemLevel)
        {
            if (Job.ServiceLevel == JobServiceLevel.None && Config.RouteCompleteOperation == CompleteOperation.Item)
            {
                return justItemLevel;
            }
            else
            {
                return jobAndItemLevel;
            }
        }

        /// <summary>
        /// Follows the same service level rule as the unchecked icons.
        /// </summary>
        public override string CheckedImageName
        {
            get { return GetServiceLevelImage("Delivery_checked.png", "Job_checked_item.png"); }
        }

        #endregion

        #region Infotext1 Infotext2 Measure1 Measure1Label
        /// <summary>
        /// The fallback title comes from the format service's job name.
        /// </summary>
        public override string MainText =>
            GetJobProperty(Config.JobCellLine1, GetTitle(Job, this.Formatter));

        public override string InfoText1 => 
            GetJobProperty(Config.JobCellLine2, JobUtil.GetDependentJobText(Job, Localization));

        public override string InfoText2 =>
            GetJobProperty(Config.JobCellLine3, Job.Comment);

        public override string OptionalText1 =>
            GetJobProperty(Config.JobCellLine4);

        public override string OptionalText2 =>
            GetJobProperty(Config.JobCellLine5);

        public override string Measure1Label => GetJobProperty(Config.JobCellMeasure1Label);

        public override string Measure1 => GetJobProperty(Config.JobCellMeasure1, JobUtil.GetItemsCountInfoShort(Job, Localization));

        #endregion
        public List<string> CellProperties
        {
            get
            {
                if (cellProperties == null)
                {
                    cellProperties = new List<string>
                        {
                            Config.JobCellLine1,
                            Config.JobCellLine2,
                            Config.JobCellLine3,
                            Config.JobCellLine4,
                            Config.JobCellLine5,
                            Config.JobCellMeasure1,
                            Config.JobCellMeasure1Label
                        }.Where(l => !string.IsNullOrEmpty(l)).ToList();
                }

                return cellProperties;
            }
        }

        List<string> cellProperties;
        /// <summary>
        /// Works the same way as the item model's lookup. A non-blank key is extracted from the job
        /// and passed through Decrypter. A blank key falls back to the default only when no job
        /// cell key is configured.
        /// </summary>
        string GetJobProperty(string key, string defaultValue = null)
        {
            if (!string.IsNullOrWhiteSpace(key))
            {
                return Decrypter.Decrypt(PropExtractor.GetValue(Job, key));
            }
            else
            {
                if (CellProperties.Any())
                {
                    // There is config data for the cells, need to ignore default values (or dvir will come back, etc)
                    defaultValue = string.Empty;
                }
                return Decrypter.Decrypt(defaultValue ?? string.Empty);
            }
        }

        #endregion

        #region Status

        /// <summary>
        /// Gets the status of the underlying job.
        /// </summary>
        public override RoutingStatus Status
        {
            get { return Job.Status; }
        }
        #endregion
       
        #region Job Header
        public string BeginTime
        {
            get { return Localization.FormatTime(Job.ProjectedBegin, false); }
        }
        public string CompleteTime
        {
            get { return Localization.FormatTime(Job.ProjectedComplete, false); }
        }
        /// <summary>
        /// Null job and stop values are treated as empty, and both are trimmed before the format
        /// service combines them. Close follows the same steps.
        /// </summary>
        public string Open
        {
            get
            {
                string jobOpen = Job.Open ?? "";
                string stopOpen = Job.ParentStop.Open  ?? "";
                return Formatter.FormatAlertTime(jobOpen.Trim(), stopOpen.Trim(), "{0}");
            }
        }
        public string Close
        {
            get
            {
                string jobClose = Job.Close ?? "";
                string stopClose = Job.ParentStop.Close ?? "";
                return Formatter.FormatAlertTime(jobClose.Trim(), stopClose.Trim(), "{0}");
            }
        }

        /// <summary>
        /// A missing converter, or a null result from it, falls back to the localized name of the
        /// status enum.
        /// </summary>
        public override string StatusText
        {
            // Hook for an additional translation step prior to localization of job status
            get { return StatusTextConverter?.Invoke(Job.Status) ?? Localization.GetEnumString(Job.Status); }
        }
        public bool ItemCountVisible
        {
            get { return Job.HasItems; }
        }
        public string ItemCount
        {
            get
            {
                return JobUtil.GetItemsCountInfo(Job, Localization);
            }
        }
        #endregion 
        #region delivery

        /// <summary>
        /// Determines if the item should be highlighed on an incoming scan
        /// </summary>
        /// <param name="matchStr">Scanned string</param>
        /// <returns>True iff the string should match this item</returns>
        public override bool Match(string matchStr)
        {
            // Matches only in delivery mode when the scan key is job-level. It uses an exact,
            // case-sensitive comparison, unlike the item model's case-insensitive one.
            if (Config.IsDeliveryMode && !Config.ScanKey.IsItemLevel)
                return Resolver.Resolve<ExprPropertyExtractor>().GetValueFromJob(Job, Config.ScanKey.Key) == matchStr;
            return false;
        }

        /// <summary>
        /// Determine if the item matches the user's find text
        /// </summary>
        /// <param name="findTextUpperCase"></param>
        /// <returns></returns>
        public override bool MatchesFindCriteria(string findTextUpperCase)
        {
            bool matches = false;

            // The caller supplies text that is already upper case. With a job-level scan key in
            // delivery mode, the scan key value is checked as well, and a null value counts as no
            // match.
            matches = MainText.ToUpper().Contains(findTextUpperCase);

            if (!matches && Config.IsDeliveryMode && !Config.ScanKey.IsItemLevel)
            {
                matches = PropExtractor.GetValueFromJob(Job, Config.ScanKey.Key)?.ToUpper().Contains(findTextUpperCase) ?? false;
            }

            return matches;
        }

        #endregion

        #region IConfigurableRow
        public override ConfigurableRowValueList ConfigurableRows
        {
            get
            {
                if (_configurableRows == null)
                {
                    _configurableRows = new ConfigurableRowValueList(Resolver.Resolve<ExprPropertyExtractor>());
                    _configurableRows.Add(Config.JobOptionalRow1, Job);
                    _configurableRows.Add(Config.JobOptionalRow2, Job);
                    _configurableRows.Add(Config.JobOptionalRow3, Job);
                    _configurableRows.Add(Config.JobOptionalRow4, Job);
                    _configurableRows.Add(Config.JobOptionalRow5, Job);
                }

                return _configurableRows;
            }
        }

        ConfigurableRowValueList _configurableRows;
        #endregion

        #region IComparable

        /// <summary>
        /// Compare objects for sorting in page.
        /// </summary>
        public override int CompareTo(object obj)
        {
            // Outside 2020 mode, jobs order by Job.Sequence; in 2020 mode the base class
            // comparison is used.
            JobTierModel model = obj as JobTierModel;
            if (model != null)
            {
                // The 2020 display mode handles sorting internally, due to complexities of multitasking within a single 2020 job tier.
                // At this time the underlying job is not sequenced in a meaningful way when it is a combo 2020.  This will need to 
                // be revisited when 2020 sequencing is implemented on the server.
                if (!Config.Is2020Mode)
                    return Job.Sequence.CompareTo(model.Job.Sequence);
                return base.CompareTo(obj);
            }
            // Any object that is not a job model makes this job sort first.
            return -1;
        }

        #endregion

        #region Datalogic swipe gestures

        /// <summary>
        /// Left-to-right swipe gestures are never allowed in stop level mode
        /// </summary>
        public override bool DisableLeftToRightSwipeGesture => true;

        #endregion

        #region Static Api

        public static string GetTitle(Job job, IFormatService formatter)
        {
            return formatter.GetJobName(job);
        }

        /// <summary>
        /// Maps a dependent job's status to the action name used to look up its field data. Any
        /// other status gives null.
        /// </summary>
        private string getActionFromStatus(RoutingStatus status)
        {
            switch (status)
            {
                case RoutingStatus.COMPLETE:
                    return "On_Complete";
                case RoutingStatus.EXCEPTION:
                    return "On_Exception";
                case RoutingStatus.MISSED:
                    return "On_Miss";
                case RoutingStatus.MISSWITHOUTATTEMPT:
                    return "On_MissedWithoutAttempt";
                default:
                    return null;
            }
        }
        #endregion

        #region Properties for XAML binding

        /// <summary>
        /// With no label configuration, the title is the stop name, a slash, and then the job's
        /// DispId, or its JobName when DispId is empty. Otherwise the configuration is split on ';'
        /// and each part is appended in order, with no separator between parts.
        /// </summary>
        public string MainTitle
        {
            get
            {
                var jobTitle = new System.Text.StringBuilder();
                string labelConfiguration = Config.Joblabel;
                
                if (string.IsNullOrEmpty(labelConfiguration))
                {
                    jobTitle.Append(Decrypter.Decrypt(Job.ParentStop.StopName) + "/" + (!string.IsNullOrEmpty(Job.DispId) ? Job.DispId : Decrypter.Decrypt(Job.JobName)));
                }
                else
                {
                    // The whole configuration is lower-cased before splitting, so literal parts
                    // come out in lower case too. For example, "A;@item" produces "a" followed by
                    // the not-applicable text.
                    var labelConfigArr = labelConfiguration.ToLower().Split(';');
                    foreach (var text in labelConfigArr)
                    {
                        if (text.StartsWith("@stop"))
                        {
                            var stopValue = Decrypter.Decrypt(PropExtractor.GetValueFromStop(Job.ParentStop, text));
                            // An empty value, or a value equal to "NA", is replaced by the
                            // localized not-applicable text; the job branch does the same.
                            jobTitle.Append( !string.IsNullOrEmpty(stopValue) && !stopValue.Equals("NA") ? stopValue : Localization.GetString(Strings.Resource.Common_NotApplicable));
                        }
                        else if (text.StartsWith("@job"))
                        {
                            var jobValue = Decrypter.Decrypt(PropExtractor.GetValueFromJob(Job, text));
                            jobTitle.Append(!string.IsNullOrEmpty(jobValue) && !jobValue.Equals("NA") ? jobValue : Localization.GetString(Strings.Resource.Common_NotApplicable));
                        }
                        else if (text.StartsWith("@item"))
                        {
                            //Append NA because Job tier doesn't have this variable 
                            jobTitle.Append(Localization.GetString(Strings.Resource.Common_NotApplicable));
                        }
                        else
                        {
                            // Any part without a recognized prefix is appended as literal text,
                            // after going through Decrypter.
                            jobTitle.Append(Decrypter.Decrypt(text));
                        }
                    }
                }
                return jobTitle.ToString();
            }
        }

        public string JobTypeImage { get { return UncheckedImageName; } }

        public string DisclosureImage { get { return "Disclosure.png"; } }

        /// <summary>
        /// One color manager is shared by every job model.
        /// </summary>
        static RoutingStatusColorManager RoutingStatusColorManager { get; } = new RoutingStatusColorManager();

        public override Xamarin.Forms.Color StatusBoxColor { get => RoutingStatusColorManager.GetBoxColor(Job.Status); }
        public override Xamarin.Forms.Color StatusTextColor { get => RoutingStatusColorManager.GetTextColor(Job.Status); }

        /// <summary>
        /// Collapses the third line to zero height when InfoText2 is null or empty.
        /// </summary>
        public GridLength Line3Height 
        {
            get
            {
                if (InfoText2?.Length > 0)
                    return GridLength.Auto;
                else
                    return new GridLength(0);
            }
        }
        /// <summary>
        /// Builds new plain ItemTierModel rows on every read, without using the factory. A null
        /// item list gives an empty list.
        /// </summary>
        public List<ItemTierModel> Items
        {
            get
            {
                if (Job.Items == null)
                {
                    return new List<ItemTierModel>();
                }
                else
                {
                    return (from item in Job.Items select new ItemTierModel(item)).ToList();
                }
            }
        }
        #endregion

        #region ICacheableSwipeTierModel
        /// <summary>
        /// Same value as TierId, so cached job models are keyed by Job.Id.
        /// </summary>
        public object HashKey { get { return Job.Id; }           }
        #endregion
    }
}
