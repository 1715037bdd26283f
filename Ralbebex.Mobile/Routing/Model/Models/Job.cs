using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Actions;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models.Payments;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using SQLite;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class Job : RoutingEntity, IComparable
    {
        public Job()
        {
            StatusInt = (int) RoutingStatus.PENDING;
        }

        public const string AddedDepotJobPrefix = "DEPOT-JOB_";

        [XmlAttribute("Id")]
        public string JobId { get; set; }

        [XmlAttribute("JKey")]
        public string JobKey { get; set; }

        /// <summary>
        /// Name of the Job
        /// </summary>
        [XmlAttribute("Name")]
        public string JobName { get; set; }

        /// <summary>
        /// LocationKey string value of the Job
        /// </summary>
        [XmlAttribute("LocationKey")]
        public string LocationKey { get; set; }

        [XmlAttribute("DispId")]
        public string DispId { get; set; }

        [XmlAttribute]
        public string Comment { get; set; }

        [XmlAttribute]
        public string Desc { get; set; }

        [XmlAttribute("Pcs", DataType = "double")]
        public double Pcs { get; set; }

        [XmlAttribute("Vol", DataType = "double")]
        public double Vol { get; set; }

        [XmlAttribute("Wt", DataType = "double")]
        public double Wt { get; set; }

        [XmlAttribute("ProjBegun", DataType = "dateTime")]
        public DateTime ProjectedBegin { get; set; }

        [XmlAttribute("ProjCmp", DataType = "dateTime")]
        public DateTime ProjectedComplete { get; set; }

        [XmlAttribute]
        public string Open { get; set; }

        [XmlAttribute]
        public string Close { get; set; }

        [XmlIgnore]
        public JobServiceLevel ServiceLevel { get; set; }

        /// <summary>
        /// Hydrate ServiceLevel Enum Entity from XML
        /// </summary>
        [XmlAttribute("ServiceLevel")]
        [Ignore]
        public string ServiceLevelVal
        {
            get => ((int)ServiceLevel).ToString();
            set => ServiceLevel = value.Parse(JobServiceLevel.None);
        }

        [XmlIgnore]
        public StopTypes JobType { get; set; }

        [XmlAttribute("Type", DataType = "int")]
        [Ignore]
        public int JobTypeInt
        {
            get => (int)this.JobType;
            set => this.JobType = (StopTypes)Enum.Parse(typeof(StopTypes), value.ToString());
        }

        [XmlIgnore]
        public RoutingStatus Status { get; set; }

        /// <summary>
        /// Hydrate status Enum Entity from XML
        /// </summary>
        [DefaultValue(RoutingStatus.PENDING)]
        [XmlAttribute("Status", DataType = "int")]
        [Ignore]
        public int StatusInt
        {
            get => (int)this.Status;
            set => this.Status = (RoutingStatus)Enum.Parse(typeof(RoutingStatus), value.ToString());
        }

        [XmlAttribute(DataType = "boolean")]
        public bool SignatureRequired { get; set; }
        
        [XmlAttribute(DataType = "boolean")]
        public bool PurposeMatchRequired { get; set; }

        [XmlAttribute]        
        public SignatureCaptureMode SignatureCaptureMode { get; set; }

        [XmlAttribute(DataType = "dateTime")]
        public DateTime OrderDate { get; set; }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [Ignore]
        public Contact Contact { get; set; }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [Ignore]
        public CustomerLocation CustomerLocation { get; set; }

        [XmlIgnore]
        public bool IsEmpty { get; set; }

        [XmlAttribute("IsEmpty")]
        [Ignore]
        public string IsEmptyStr
        {
            get => IsEmpty.BoolToXmlTrueOrNull();
            set => IsEmpty = StringUtil.ToBool(value, false);
        }

        [XmlElement("Extensions", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [Ignore]
        public Extensions Extensions { get; set; }

        [XmlElement("Measures", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [Ignore]
        public Measures Measures { get; set; }

        [XmlElement("Dependency", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [Ignore]
        public List<RouteDependency> Dependencies { get; set; }

        [XmlElement("Item", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [Ignore]
        public List<Item> Items { get; set; }

        [XmlElement("JobExpectedPayment", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [Ignore]
        public JobExpectedPayment ExpectedPayment { get; set; }

        [XmlAttribute]
        public string PONumber { get; set; }
        
        [XmlAttribute(DataType = "boolean")]
        public bool AuthSignerRequired { get; set; }

        [XmlElement]
        [Ignore]
        public VerifyItems VerifyItems { get; set; }

        /// <summary>
        /// Transient property for storing the status of the job before a change is made. Used for restoring.
        /// Is never persisted to disk or written in any serialization
        /// </summary>
        [XmlIgnore]
        public RoutingStatus LastStatusChange { get; set; }

        /// <summary>
        /// DbId of stop linked to this job
        /// </summary>
        [XmlIgnore]
        public string StopId { get; set; }

        /// <summary>
        /// Returns true if this job has any status other than PENDING.
        /// </summary>
        [XmlIgnore]
        public bool IsJobStarted => (Status != RoutingStatus.PENDING);

        /// <summary>
        /// The customer number that this job has is being reconciled with, if any
        /// </summary>
        [XmlIgnore]
        public string ReconcileCustomerNumber { get; set; }

        /// <summary>
        /// The stop id used to uniquely identify a stop when reconciling a job (DEL and PUP jobs only).
        /// </summary>
        [XmlIgnore]
        public string ReconcileStopId { get; set; }

        /// <summary>
        /// A job that is part of essentially swapping a constraint/pickup with a different job
        /// </summary>
        [XmlIgnore]
        public bool IsReconcileJob { get; set; }

        /// <summary>
        /// Returns the stop currently having its order included via a pickup or constraint reconcile
        /// </summary>
        public Stop ReconcilingCustomerStop
        {
            get
            {
                if (!IsReconcileJob) return null;

                return ParentTrip.Stops.FirstOrDefault(stop => stop.StopId == ReconcileStopId ||
                                                               stop.CustomerNumber == ReconcileCustomerNumber);
            }
        }

        /// <summary>
        /// True if this job was scanned for reconcile
        /// </summary>
        [XmlIgnore]
        public bool IsScanned { get; set; }

        /// <summary>
        /// The <see cref="Trip"/> object that we belong to.
        /// </summary>
        [XmlIgnore]
        [Ignore]
        [Newtonsoft.Json.JsonIgnore]
        public Trip ParentTrip { get; set; }

        /// <summary>
        /// The <see cref="Stop"/> object that owns us.
        /// </summary>
        [XmlIgnore]
        [Ignore]
        [Newtonsoft.Json.JsonIgnore]
        public Stop ParentStop { get; set; }

        [XmlIgnore]
        [Ignore]
        [Newtonsoft.Json.JsonIgnore]
        public List<Job> DependentJobs { get; set; }

        /// <summary>
        /// A list of jobs that are dependents of this job (aka: jobs that depend on this job).
        /// </summary>
        [XmlIgnore]
        [Ignore]
        [Newtonsoft.Json.JsonIgnore]
        [Obsolete("Use the DependentJobs property instead.")]
        public List<Job> DependantJobs => DependentJobs;

        [XmlIgnore]
        [Ignore]
        public IEnumerable<(string JobId, string ParentStopId)> DependantJobsAndParentIds => DependentJobs?.Select(job => (job.JobId, job.ParentStop.StopId));

        /// <summary>
        /// A list of stops that are dependents of this job (aka: stops that depend on the stop this job belongs to)
        /// </summary>
        [XmlIgnore]
        [Ignore]
        [Newtonsoft.Json.JsonIgnore]
        public List<Stop> DependentStops { get; set; }

        [XmlIgnore]
        [Ignore]
        [Newtonsoft.Json.JsonIgnore]
        [Obsolete("Use the DependentStops property instead.")]
        public List<Stop> DependantStops => DependentStops;

        /// <summary>
        /// True if this job was added 'dynamically' (i.e. after loading a trip)
        /// </summary>
        [XmlIgnore]
        public bool Added { get; set; }

        /// <summary>
        /// A transient flag used for highlighting jobs that need attention.
        /// </summary>
        [XmlIgnore]
        public bool Highlighted { get; set; }

        /// <summary>
        /// The customer number this job had while dispatched
        /// </summary>
        [XmlIgnore]
        public string OriginalCustomerNumber { get; set; }

        /// <summary>
        /// The type of a reconcile job
        /// </summary>
        [XmlIgnore]
        public ReconcileType ReconcileType { get; set; }
        
        [XmlIgnore]
        public string ReasonId { get; set; }

        /// <summary>
        /// Return true if the status is one the final statuses.
        /// </summary>
        /// <returns>Returns true if this job has a final status.</returns>
        public bool HasFinalStatus => HasFinishedStatus || Status == RoutingStatus.MISSED || Status == RoutingStatus.DEPPICKUPNOTCOMPLETE;

        /// <summary>
        /// Return true if job status is one of the final or skip statuses
        /// </summary>
        public bool HasFinalOrSkipStatus => HasFinalStatus || Status == RoutingStatus.SKIP;

        [XmlIgnore]
        [Ignore]
        public bool IsHidden => Status == RoutingStatus.DEPPICKUPNOTCOMPLETE;

        /// <summary>
        /// Returns true if the status of the job is <code>COMPLETE</code> or <code>EXCEPTION</code>.
        /// </summary>
        public bool HasFinishedStatus => Status is RoutingStatus.COMPLETE or RoutingStatus.EXCEPTION;

        /// <summary>
        /// Returns true if any items in this job are completed.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool HasCompletedItems =>  ((Items != null) && Items.Any(i => i.Status == RoutingStatus.COMPLETE));

        /// <summary>
        /// Returns true if any of the items in this job have been scanned.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool HasScannedItems => ((Items != null) && Items.Any(i => i.IsScanned));

        /// <summary>
        /// Returns true if this job has dependencies.
        /// </summary>
        public bool HasDependencies => (Dependencies != null) && Dependencies.Any();

        public bool HasExtensions => Extensions is not null && Extensions.HasExtensions;

        /// <summary>
        /// Returns true if this job has non-empty measures.
        /// </summary>
        public bool HasMeasures => Measures is not null && Measures.HasMeasures;        

        /// <summary>
        /// Returns true if any of the measures have changed
        /// </summary>
        public bool HasMeasureChanges => Measures is not null && Measures.HasMeasureChanges;

        /// <summary>
        /// Returns true if there are item records for this job.
        /// </summary>
        public bool HasItems => ((Items != null) && Items.Any());

        /// <summary>
        /// Returns the number of items this job has
        /// </summary>
        public int ItemCount => !HasItems ? 0 : Items.Count;

        /// <summary>
        /// Returns true if none of the items in this job are pending.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool HasAllItemsCompleted => (Items != null) && Items.All(i => i.Status != RoutingStatus.PENDING);

        /// <summary>
        /// Returns true if there are any pending items.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool HasPendingItems => ((Items != null) && Items.Any(i => i.Status.IsPending()));

        /// <summary>
        /// Returns true if any items have been finished.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool HasFinishedItems => ((Items != null) && Items.Any(i => i.HasFinishedStatus));

        /// <summary>
        /// Returns true if all the items have been finished.
        /// </summary>
        public bool HasFinishedAllItems => Items != null && Items.All(i => i.HasFinalStatus);

        /// <summary>
        /// Returns true if all the dependent jobs are done.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool AreDependencyPickupsCompleted
        {
            get
            {
                if (!this.JobType.IsDelivery() || !HasDependencies) return true;

                return this.DependentJobs.All(j => j.HasFinalStatus);
            }
        }

        /// <summary>
        /// Returns true if all the dependent jobs on other stops are completed.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool AreDependencyNonGeoPickupsCompleted
        {
            get
            {
                if (!this.JobType.IsDelivery() || !HasDependencies) return true;
                return this.DependentJobs.Where(j => j.ParentStop != this.ParentStop).All(j => j.Status == RoutingStatus.COMPLETE);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public bool AreDependencyNonGeoPickupsFinished
        {
            get
            {
                if (!JobType.IsDelivery() || !HasDependencies)
                    return true;

                return CheckDependentJobs(ParentStop);
            }
        }

        public bool CheckDependentJobs(Stop stopToSkip = null)
        {
            return DependentJobs.Where(j => j.ParentStop != stopToSkip && j.JobType.IsPickup()).All(j => j.HasFinalStatus);
        }

        /// <summary>
        /// Returns true if this job has an expected payment
        /// </summary>
        private bool HasExpectedPayment => ExpectedPayment != null;



        /// <summary>
        /// Returns true if any of the items in this job are adjusted.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsAdjusted => HasItems && Items.Any(i => i.IsAdjusted);

        /// <summary>
        /// Returns true if one of this job's items has changed.
        /// </summary>
        [XmlIgnore]
        [Ignore]
        [Newtonsoft.Json.JsonIgnore]
        public bool HasChangedItems => HasItems && Items.Any(i => i.HasChanged);

        /// <summary>
        /// Returns true if this job itself or one of it's items have changed.
        /// </summary>
        [XmlIgnore]
        [Ignore]
        [Newtonsoft.Json.JsonIgnore]
        public bool HasChanged => Status != RoutingStatus.PENDING ||
                                  HasMeasureChanges ||
                                  HasChangedItems;

        [XmlIgnore]
        [Ignore]
        [Newtonsoft.Json.JsonIgnore]
        public bool CanBeRestored => GARVEVEX.Foundation.Core.UnityExt.Resolver.Resolve<IConfiguration>().EnableItemRestore && ParentStop.Status == RoutingStatus.ARRIVE && HasChanged;


        /// <summary>
        /// True if this is a partially serviced job, either received or being sent
        /// </summary>
        [XmlIgnore]
        public bool IsPartiallyServiced { get; set; }



        [XmlIgnore]
        [SQLite.Ignore]
        public JobInvoice JobInvoice { get; set; }

        [XmlAttribute("Seq")]
        public int Sequence { get; set; }

        [XmlIgnore]
        public DateTime BeginTime { get; set; }

        [XmlIgnore]
        public DateTime CompletionTime { get; set; }

        /// <summary>
        /// Clears the payment data of the items and the invoice of this job.
        /// </summary>
        /// <param name="sentComplete">True if the completion was sent; marks the job partially serviced when the receipt has payment adjustments</param>
        public void ClearPaymentData(bool sentComplete)
        {
            if (HasItems)
            {
                Items.ForEach(item => item.ClearPaymentData());
            }

            if (JobInvoice != null)
            {
                if (sentComplete && JobInvoice.JobServiceReceipt != null && JobInvoice.JobServiceReceipt.HasPaymentAdjs)
                {
                    IsPartiallyServiced = true;
                }

                JobInvoice = null;
            }
        }

        /// <summary>
        /// Validates whether BeginTime is already set to a valid DateTime (Not Default nor MinValue)
        /// In this case indicates the 'Begin Message' was already sent fot this element
        /// </summary>
        public bool IsBeginMessageAlreadySent => BeginTime.IsValidDateTime();

        /// <summary>
        /// Validates whether CompletionTime is already set to a valid DateTime (Not Default nor MinValue)
        /// In this case indicates the 'Completion Message' was already sent fot this element
        /// </summary>
        public bool IsCompleteMessageAlreadySent => CompletionTime.IsValidDateTime();

        /// <summary>
        /// If the job begin time has not been captured, sets it's begin time to the current UTC time.
        /// Use this method when creating the begin event payload
        /// </summary>
        public void CaptureBeginTimeIfNeed()
        {
            if (BeginTime == default)
            {
                BeginTime = DateTime.UtcNow;
            }
        }
        
        /// <summary>
        /// If the job's completion time has not been captured, sets it's completion time to the current UTC time.
        /// Use this method when creating the completion event payload
        /// </summary>
        public void CaptureCompleteTimeIfNeed()
        {
            if (CompletionTime == default)
            {
                CompletionTime = DateTime.UtcNow;
            }
        }
        
        /// <summary>
        /// Returns a value indicating the relationship that the current object
        /// and a specified should have when they are sorted into a list.
        /// </summary>
        /// <param name="obj">The object to compare to the current object.</param>
        /// <returns>
        /// A 32-bit signed integer that indicates whether the position of this object in the
        /// sort order proceeds, follows, or occurs in the same position as that of obj.
        /// A value less than zero indicates that this object proceeds obj.
        /// A value of zero indicates that this object occurs in the same position as obj.
        /// A value greater than zero indicates that this object follows obj.
        /// </returns>
        public int CompareTo(object obj)
        {
            if (obj is Job)
            {
                var j = obj as Job;

                if ((JobId == j.JobId) && Measures == j.Measures &&
                     Dependencies == j.Dependencies && Extensions == j.Extensions &&
                      j.Items == Items)
                {
                    return 0;
                }

                return JobId.CompareTo(j.JobId);
            }

            return -1;
        }

        /// <summary>
        /// Return finished items
        /// </summary>
        [XmlIgnore]
        [Ignore]
        [Newtonsoft.Json.JsonIgnore]
        public IEnumerable<Item> FinishedItems => Items.Where(i => i.HasFinishedStatus && !i.IsEmpty);

        /// <summary>
        /// Returns true if this job is pickup job. False otherwise.
        /// </summary>
        [XmlIgnore]
        [Ignore]
        public bool IsPickup => JobType.IsPickup();

        /// <summary>
        /// Returns true if this job is delivery job. False otherwise.
        /// </summary>
        [XmlIgnore]
        [Ignore]
        public bool IsDelivery => JobType.IsDelivery();

        [Newtonsoft.Json.JsonIgnore]
        public Job DependentJob
        {
            get
            {
                Job job = null;
                if (DependentJobs?.Any() == true)
                {
                    job = DependentJobs.Count > 1 ? DependentJobs.FirstOrDefault(j =>
                            j.JobType.IsPickup() != JobType.IsPickup() && j.JobId == JobId) :
                        DependentJobs.FirstOrDefault();
                }

                return job;
            }
        }

        /// <summary>
        /// True if this was a job that was originally on a closed stop during a depart reconcile
        /// </summary>
        [XmlIgnore]
        public bool ClosedDuringDepartReconcile { get; set; }
        public bool HasVerifyItems => VerifyItems?.HasVerifyItems ?? false;

        public void Initialize(Stop stop)
        {
            if (stop.HasFinalStatus && !HasFinalStatus)
            {
                Status = stop.Status;
            }
            else if (!HasFinalStatus)
            {
                Status = RoutingStatus.PENDING;
            }

            this.SetDependencies(stop);

            if (HasDependencies)
            {
                this.Dependencies.ForEach(dep => dep.InitializeDbIds(this.Id));
            }
            if (HasExtensions)
            {
                this.Extensions.IntializeItems(this.Id);
            }
            if (HasMeasures)
            {
                this.Measures.IntializeItems(this.Id);
            }

            this.CustomerLocation?.InitializeDbIds(this.Id);

            if (HasExpectedPayment)
            {
                ExpectedPayment.InitializeDbIds(this.Id);
            }

            if (HasVerifyItems)
            {
                VerifyItems.InitializaDbIds(Id);
            }
        }

        /// <summary>
        /// Sets the dependencies in the Job object.
        /// </summary>
        public void SetDependencies(Stop parent)
        {
            StopId = parent.Id;

            ParentStop = parent;
            ParentTrip = parent.ParentTrip;

            if (HasDependencies)
            {
                // Figure out which stops depends on us
                DependentStops = ParentTrip.Stops.Where(s => Dependencies.Any(d => d.DepStopId == s.StopId)).ToList();

                DependentJobs = new List<Job>();

                // This is a little bit tricky. We need to figure out which jobs on those stops depend on us.
                DependentStops.ForEach(s => DependentJobs.AddRange(s.Jobs.Where(j => Dependencies.Any(d => d.DepJobId == j.JobId)).ToList()));
            }
        }

        /// <summary>
        /// Create a new job object, that is a copy of this job.
        /// </summary>
        /// <param name="stop">The stop that this job will belong to.</param>
        /// <param name="includeItems">If you want to include the items of this job, pass true, default is true</param>
        /// <param name="cloneInvoice">Clone jobs invoice if needed (defaulted to false)</param>
        public Job CloneJob(Stop stop, bool includeItems = true, bool cloneInvoice = false)
        {
            var newJob = new Job
            {
                DependentJobs = new List<Job>(),
                DependentStops = new List<Stop>(),
                Dependencies = new List<RouteDependency>(),
                Open = Open,
                Close = Close,
                Comment = Comment,
                JobType = JobType,
                Status = Status,
                Desc = Desc,
                DispId = DispId,
                JobId = JobId,
                JobKey = JobKey,
                OrderDate = OrderDate,
                ProjectedBegin = ProjectedBegin,
                ProjectedComplete = ProjectedComplete,
                SignatureRequired = SignatureRequired,
                ServiceLevel = ServiceLevel,

                JobName = JobName,
                Added = false,
                IsEmpty = IsEmpty,

                ReconcileCustomerNumber = ReconcileCustomerNumber,
                ReconcileStopId = ReconcileStopId,
                IsReconcileJob = IsReconcileJob,
                Items = new List<Item>(),
                Sequence = Sequence,
                SignatureCaptureMode = SignatureCaptureMode,
                PONumber = PONumber,
                OriginalCustomerNumber = OriginalCustomerNumber,
                LocationKey = LocationKey,
                AuthSignerRequired = AuthSignerRequired,
                PurposeMatchRequired = PurposeMatchRequired,
                CompletionTime = CompletionTime,
                BeginTime = BeginTime,
                ClosedDuringDepartReconcile = ClosedDuringDepartReconcile,
                LastStatusChange = LastStatusChange
            };

            newJob.SetDependencies(stop);

            newJob.Extensions = Extensions.CloneExtensions(Extensions, newJob.Id);
            newJob.Measures = Measures.CloneMeasures(Measures, newJob.Id);

            newJob.ExpectedPayment = JobExpectedPayment.Clone(ExpectedPayment);

            newJob.Contact = Contact?.CloneContact(newJob.Id);
            
            newJob.VerifyItems = VerifyItems.CloneVerifyItems(VerifyItems, newJob.Id);

            if (cloneInvoice)
            {
                newJob.JobInvoice = JobInvoice.Clone(JobInvoice);
            }

            if (includeItems && HasItems)
            {
                Items.ForEach(i =>
                {
                    var newItem = i.CloneItem(newJob, false);
                    newJob.Items.Add(newItem);
                });
            }

            if (Dependencies != null)
            {
                Dependencies.ForEach(d =>
                {
                    var newDependency = CloneDependency(d);
                    newJob.Dependencies.Add(newDependency);
                });
            }

            return newJob;
        }

        private RouteDependency CloneDependency(RouteDependency routDep)
        {
            return new RouteDependency
            {
                DepJobId = routDep.DepJobId,
                DepStopId = routDep.DepStopId,
                DepJobKey = routDep.DepJobKey,
                DepStopKey = routDep.DepStopKey,
                Id = ((EntityBase)routDep).Id,
                OwnerId = routDep.OwnerId
            };
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            var res = string.Empty;

            if (!string.IsNullOrEmpty(JobId))
            {
                res = res + "Job id:" + JobId;
            }

            if (!string.IsNullOrEmpty(JobName))
            {
                res = res + " Job name:" + JobName;
            }

            if (res == string.Empty)
            {
                return "No Name job";
            }

            return res;
        }

        /// <summary>
        /// Adds an item in the current job
        /// </summary>
        public void AddItem(Item item)
        {
            if (Items == null)
            {
                Items = new List<Item>();
            }

            if (!Items.Contains(item))
            {
                Items.Add(item);
            }
        }

        public override void OnXmlDeserialized()
        {
            ProjectedBegin = DateTimeUtil.FixWGlnDateTime(ProjectedBegin);
            ProjectedComplete = DateTimeUtil.FixWGlnDateTime(ProjectedComplete);
        }

        /// <summary>
        /// Uses the given action to process all items in the job.
        /// </summary>
        /// <param name="action"></param>
        public void ForEachItem(ItemAction action)
        {
            if (HasItems)
            {
                Items.ForEach(i =>
                {
                    action(i);
                });
            }
        }
    }
}
