using GARVEVEX.Foundation.Core.Enums;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Persistence.Interfaces;
using Ralbebex.Mobile.Routing.Model.Actions;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models.Payments;
using Ralbebex.Mobile.Routing.Model.Scripts;
using Newtonsoft.Json;
using SQLite;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models
{
	/// <summary>
	/// Class that represents a stop. A stop is usually a customer location
	/// being serviced. A stop can also be a depot.
	/// </summary>
	public class Stop : RoutingEntity, IComparable, IStopInfo
	{
		/// <summary>
		/// Gets or sets the old sequence.
		/// </summary>
		/// <value>The old sequence.</value>
		[XmlIgnore]
		public int OldSequence { get; set; } = -1;

		private String _alternateCustomers;
		private RoutingStatus _status;
		private Signee _signee;
		private ReconcileType _reconcileType = ReconcileType.UNDEFINED;
		private bool _reportChildsFd = true;

		#region base XML attributes not stored in persistence layer

		[XmlIgnore]
		[Ignore]
		public bool AuthorizedToAddItems { get; set; } = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="Stop"/> class.
		/// </summary>
		public Stop()
		{
			// AllowMiss is set here as well as having [DefaultValue(true)] because that attribute
			// only affects serialization output and does not set the field.
			AllowMiss = true;
            NoMiss = false; // not set a default value

			//Because older saved routes won't have the Stop Voided property and want to default to exception as the preference
			StopVoided = false;
		}

		/// <summary>
		/// Gets or sets the stop id.
		/// </summary>
		/// <value>The stop id.</value>
		[XmlAttribute("Id")]
		public string StopId { get; set; }

		/// <summary>
		/// Gets or sets the name of the stop.
		/// </summary>
		/// <value>The name of the stop.</value>
		[XmlAttribute("Name")]
		public string StopName { get; set; }

		/// <summary>
		/// Gets the person count of the parent route.
		/// </summary>
		/// <value>The person count.</value>
		[XmlIgnore]
		public int PersonCount { get => ParentTrip.ParentRoute.PersonCount; }

		/// <summary>
		/// Gets or sets the stop.
		/// </summary>
		/// <value>The stop.</value>
		[XmlAttribute("Seq", DataType = "int")]
		public int Sequence { get; set; }

		/// <summary>
		/// Gets or sets the latitude.
		/// </summary>
		/// <value>The latitude.</value>
		[XmlAttribute("Latitude", DataType = "decimal")]
		public decimal Latitude { get; set; }

		/// <summary>
		/// Gets or sets the longitude.
		/// </summary>
		/// <value>The longitude.</value>
		[XmlAttribute("Longitude", DataType = "decimal")]
		public decimal Longitude { get; set; }

		/// <summary>
		/// Gets the latitude as int.
		/// </summary>
		/// <value>The latitude int.</value>
		public int LatitudeInt { get => (int)Math.Round(Latitude * 1000000M); }

		/// <summary>
		/// Gets the longitude as int.
		/// </summary>
		/// <value>The longitude int.</value>
		public int LongitudeInt { get => (int)Math.Round(Longitude * 1000000M); }


		[XmlIgnore]
		public bool IsLocationUpdated { get; set; }


		/// <summary>
		/// Gets or sets the geo stop.
		/// </summary>
		/// <value>The geo stop.</value>
		[XmlAttribute("GeoStop", DataType = "int")]
		public int GeoStop { get; set; }

		/// <summary>
		/// Gets or sets the address.
		/// </summary>
		/// <value>The address.</value>
		[XmlAttribute]
		public string Address { get; set; }

		/// <summary>
		/// Gets or sets the address2.
		/// </summary>
		/// <value>The address2.</value>
		[XmlAttribute]
		public string Address2 { get; set; }

		/// <summary>
		/// Gets or sets the city.
		/// </summary>
		/// <value>The city.</value>
		[XmlAttribute]
		public string City { get; set; }

		/// <summary>
		/// Gets or sets the post code.
		/// </summary>
		/// <value>The post code.</value>
		[XmlAttribute]
		public string PCode { get; set; }

		/// <summary>
		/// Gets or sets the country.
		/// </summary>
		/// <value>The country.</value>
		[XmlAttribute]
		public string Country { get; set; }

		/// <summary>
		/// Gets a value indicating whether this <see cref="Stop"/> has coordinates.
		/// </summary>
		/// <value><c>true</c> if this instance has coordinates; otherwise, <c>false</c>.</value>
		[XmlIgnore]
		public bool HasCoordinates { get => Latitude != decimal.Zero && Longitude != decimal.Zero; }

		/// <summary>
		/// Gets the address text.
		/// </summary>
		/// <value>The address text.</value>
		public string AddressText
		{
			get
			{
				// State and post code share one part; blank parts are dropped so no ", ," appears.
				// Example: city "Leeds", state empty, PCode "LS1" gives "..., Leeds, LS1".
				var x = new List<string> {
				Address,
				Address2,
				City,
				(State + ' ' + PCode).Trim(),
				Country
				};
				return string.Join(", ", x.Where(i => !string.IsNullOrWhiteSpace(i)));
			}
		}

		/// <summary>
		/// Gets or sets the phone number.
		/// </summary>
		/// <value>The phone number.</value>
		[XmlAttribute("PNum")]
		public string PhoneNumber { get; set; }

		/// <summary>
		/// Gets or sets the mobile no.
		/// </summary>
		/// <value>The mobile no.</value>
		[XmlAttribute("MobileNo")]
		public string MobileNumber { get; set; }

		/// <summary>
		/// Gets or sets the name of the contact.
		/// </summary>
		/// <value>The name of the contact.</value>
		[XmlAttribute("CName")]
		public string ContactName { get; set; }

		/// <summary>
		/// Gets or sets the state.
		/// </summary>
		/// <value>The state.</value>
		[XmlAttribute]
		public string State { get; set; }

		/// <summary>
		/// Gets or sets the alternate customers.
		/// </summary>
		/// <value>The alternate customers.</value>
		[XmlAttribute]
		public String AlternateCustomers
		{
			get => _alternateCustomers;
			// The setter splits on ';' into AlternateCustomersList, which is what
			// MatchCustomerCode reads. Assigning null calls ToList on null.
			set
			{
				_alternateCustomers = value;
				AlternateCustomersList = value.ToList(';');
			}
		}

		/// <summary>
		/// Gets or sets the comment.
		/// </summary>
		/// <value>The comment.</value>
		[XmlAttribute]
		public string Comment { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Stop"/> allow miss. Default is TRUE.
		/// </summary>
		/// <value><c>true</c> if allow miss; otherwise, <c>false</c>.</value>
		[DefaultValue(true)]
		[XmlAttribute("AllowMiss", DataType = "boolean")]
		public bool AllowMiss { get; set; }


		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Stop"/> NoMiss. Default is FALSE.
		/// </summary>
		/// <value><c>true</c> No Miss; otherwise, <c>false</c>.</value>
		[DefaultValue(false)]
		[XmlAttribute("NoMiss", DataType = "boolean")]
		public bool NoMiss { get; set; }

		/// <summary>
		/// Gets or sets the type of the location.
		/// </summary>
		/// <value>The type of the location.</value>
		[XmlIgnore]
		public LocationType LocationType { get; set; }

		/// <summary>
		/// Gets or sets the type of the location in int format for Persistence layer.
		/// </summary>
		/// <value>The type of the location.</value>
		[XmlAttribute("LocationType", DataType = "int")]
		[Ignore]
		public int LocationTypeInt
		{
			get => (int)LocationType;
			set => LocationType = (LocationType)Enum.Parse(typeof(LocationType), value.ToString());
		}

		/// <summary>
		/// Gets or sets the location use.
		/// </summary>
		/// <value>The location use.</value>
		[XmlAttribute("LocationUse", DataType = "int")]
		public int LocationUse { get; set; }


		/// <summary>
		/// Gets or sets the geofence.
		/// </summary>
		/// <value>The geofence.</value>
		[XmlAttribute("Geofence", DataType = "double")]
		public double Geofence { get; set; }

		/// <summary>
		/// Gets or sets the geofence units.
		/// </summary>
		/// <value>The geofence units.</value>
		[XmlAttribute("GeofenceUnits")]
		public string GeofenceUnitsStr
		{
			get => GeofenceUnits.ToString();
			// Text that cannot be parsed falls back to DistanceUnits.Undefined.
			set => GeofenceUnits = value.Parse(DistanceUnits.Undefined);
		}

		/// <summary>
		/// Gets or sets the geofence units.
		/// </summary>
		/// <value>The geofence units.</value>
		public DistanceUnits GeofenceUnits { get; set; }

		/// <summary>
		/// Gets or sets the customer number.
		/// </summary>
		/// <value>The customer number.</value>
		[XmlAttribute("CustNo")]
		public string CustomerNumber { get; set; }

		/// <summary>
		/// Gets or sets the location key.
		/// </summary>
		/// <value>The location key.</value>
		[XmlAttribute("LocationKey")]
		public string LocationKey { get; set; }

		/// <summary>
		/// Gets or sets the type of the stop.
		/// </summary>
		/// <value>The type of the stop.</value>
		[XmlIgnore]
		public StopTypes StopType { get; set; }


		/// <summary>
		/// Gets or sets attempted auto enroute
		/// </summary>
		/// <value><c>true</c> if attempted auto enroute; otherwise, <c>false</c>.</value>
		[XmlIgnore]
		public bool AttemptedAutoEnroute { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Stop"/> attempted auto
		/// status arrive when geostops status were updated. 
		///
		/// In this case, the stop will be marked as inprogress in POD Ui
		/// </summary>
		/// <value><c>true</c> if attempted auto arrive; otherwise, <c>false</c>.</value>
		[XmlIgnore]
		public bool AttemptedAutoArrive { get; set; }

		/// <summary>
		/// Attempted when marking the primary status as complete
		/// Skipped if stops other done and the other stops will be marked as complete
		/// otherwise, the primary status will be marked.
		/// </summary>
		[XmlIgnore]
		public bool AttemptedAutoComplete { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Stop"/> 
		/// is a status update in progresssince this can be take some time depending if it has signatures photos.
		/// </summary>
		/// <value><c>true</c> if is a status update in progress; otherwise, <c>false</c>.</value>
		[XmlIgnore]
		[Ignore]
		public bool StatusUpdateInProgress { get; set; }

		/// <summary>
		/// Gets or sets the completion reason id.
		/// </summary>
		/// <value>The deliver reason id.</value>
		[XmlIgnore]
		public string ReasonId { get; set; }

		/// <summary>
		/// Gets or sets the completion reason note.
		/// </summary>
		/// <value>The deliver reason note.</value>
		[XmlIgnore]
		public string ReasonNote { get; set; }

		[XmlIgnore]
		public ReasonType ReasonType { get; set; }

		/// <summary>
		/// Gets or sets the type of the stop in int format for Persistence layer.
		/// </summary>
		/// <value>The type of the stop.</value>
		[XmlAttribute("Type", DataType = "int")]
		[Ignore]
		public int StopTypeInt
		{
			get => (int)StopType;
			set => StopType = (StopTypes)Enum.Parse(typeof(StopTypes), value.ToString());
		}

		/// <summary>
		/// Gets or sets the status.
		/// </summary>
		/// <value>The status.</value>
		[XmlIgnore]
		public RoutingStatus Status
		{
			get => _status;
			// Every assignment, including ones made while loading from XML through StatusInt,
			// clears the in-progress flag and stamps LastStatusUpdateTime with the local time.
			set
			{
				_status = value;
				StatusUpdateInProgress = false;
				LastStatusUpdateTime = DateTime.Now;
			}
		}

		/// <summary>
		/// Gets or sets the status in int format for Persistence layer.
		/// </summary>
		/// <value>The status.</value>
		[XmlAttribute("Status", DataType = "int")]
		[Ignore]
		public int StatusInt
		{
			get => (int)Status;
			// Enum.Parse on the number's text accepts any integer, even one with no named
			// RoutingStatus member. The same holds for the other *Int setters.
			set => Status = (RoutingStatus)Enum.Parse(typeof(RoutingStatus), value.ToString());
		}

		/// <summary>
		/// Gets or sets the last status change.
		/// </summary>
		/// <value>The last status change.</value>
		[XmlIgnore]
		public RoutingStatus LastStatusChange { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Stop"/> can print receipt.
		/// </summary>
		/// <value><c>true</c> if can print receipt; otherwise, <c>false</c>.</value>
		[XmlIgnore]
		public bool PrintReceipt { get; set; }

		/// <summary>
		/// Gets or sets the string value of can print receipt.
		/// </summary>
		/// <value>can print receipt.</value>
		[XmlAttribute("PrintReceipt")]
		[Ignore]
		public string PrintReceiptStr
		{
			// false is written as null, so the attribute is left out of the XML; a missing
			// attribute reads back as false.
			get => PrintReceipt.BoolToXmlTrueOrNull();
			set => PrintReceipt = value.ToBool(false);
		}

		/// <summary>
		/// Gets or sets the selected receipt.
		/// </summary>
		/// <value>The selected receipt.</value>
		[XmlIgnore]
		public String SelectedReceipt { get; set; }

		/// <summary>
		/// Gets or sets the stop navigation properties.
		/// </summary>
		/// <value>The stop navigation properties.</value>
		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		[Ignore]
		public StopNavigationProperties StopNavigationProperties { get; set; }

		/// <summary>
		/// Gets or sets the stop extensions.
		/// </summary>
		/// <value>The stop extensions.</value>
		[XmlElement("Extensions", Form = XmlSchemaForm.Unqualified)]
		[Ignore]
		public Extensions Extensions { get; set; }


		/// <summary>
		/// Gets or sets the measures.
		/// </summary>
		/// <value>The measures.</value>
		[XmlElement("Measures", Form = XmlSchemaForm.Unqualified)]
		[Ignore]
		public Measures Measures { get; set; }


		/// <summary>
		/// Gets or sets the jobs.
		/// </summary>
		/// <value>The jobs.</value>
		[XmlElement("Job", Form = XmlSchemaForm.Unqualified)]
		[Ignore]
		public List<Job> Jobs { get; set; }

		/// <summary>
		/// Gets or sets the notifications.
		/// </summary>
		/// <value>The notifications.</value>
		[XmlElement("Notifications", Form = XmlSchemaForm.Unqualified)]
		[Ignore]
		public Notifications Notifications { get; set; }

		/// <summary>
		/// Gets or sets the contacts.
		/// </summary>
		/// <value>The contacts.</value>
		[XmlElement(Form = XmlSchemaForm.Unqualified)]
		[Ignore]
		public Contacts Contacts { get; set; }


		/// <summary>
		/// Gets or sets a value indicating whether the Stop Status is Voided. Default is FALSE.
		/// </summary>
		/// <value><c>true</c> if allow miss; otherwise, <c>false</c>.</value>
		[XmlAttribute("StopVoided", DataType = "boolean")]
		public bool StopVoided { get; set; }

		/// <summary>
		/// Gets or sets the restricted purposes.
		/// </summary>
		/// <value>The restricted purposes.</value>
		[XmlElement("RestrictedPurposes", Form = XmlSchemaForm.Unqualified)]
		[Ignore]
		public RestrictedPurposes RestrictedPurposes { get; set; }


		/// <summary>
		/// Gets or sets the open time.
		/// </summary>
		/// <value>The open time.</value>
		[XmlAttribute("Open")]
		public string Open { get; set; }

		/// <summary>
		/// Gets or sets the close time.
		/// </summary>
		/// <value>The close time.</value>
		[XmlAttribute("Close")]
		public string Close { get; set; }


		/// <summary>
		/// Gets or sets the earliest time.
		/// </summary>
		/// <value>The earliest time.</value>
		[XmlAttribute("EarliestTime", DataType = "dateTime")]
		public DateTime EarliestTime { get; set; }

		/// <summary>
		/// Gets or sets the latest time.
		/// </summary>
		/// <value>The latest time.</value>
		[XmlAttribute("LatestTime", DataType = "dateTime")]
		public DateTime LatestTime { get; set; }

		/// <summary>
		/// Gets or sets the selected window earliest time.
		/// </summary>
		/// <value>The selected window earliest time.</value>
		[XmlAttribute("SelectedWindowEarliest", DataType = "dateTime")]
		public DateTime SelectedWindowEarliestTime { get; set; }

		/// <summary>
		/// Gets or sets the selected window latest time.
		/// </summary>
		/// <value>The selected window latest time.</value>
		[XmlAttribute("SelectedWindowLatest", DataType = "dateTime")]
		public DateTime SelectedWindowLatestTime { get; set; }


		/// <summary>
		/// Gets or sets the projected arrive.
		/// </summary>
		/// <value>The projected arrive.</value>
		[XmlAttribute("ProjArr", DataType = "dateTime")]
		public DateTime ProjectedArrive { get; set; }

		/// <summary>
		/// Gets or sets the projected depart.
		/// </summary>
		/// <value>The planned depart.</value>
		[XmlAttribute("ProjDep", DataType = "dateTime")]
		public DateTime ProjectedDepart { get; set; }

		/// <summary>
		/// Gets or sets the planned arrive.
		/// </summary>
		/// <value>The planned arrive.</value>
		[XmlAttribute("PlanArr", DataType = "dateTime")]
		public DateTime PlannedArrive { get; set; }

		/// <summary>
		/// Gets or sets the planned begin.
		/// </summary>
		/// <value>The planned begin.</value>
		[XmlAttribute("PlanBegin", DataType = "dateTime")]
		public DateTime PlannedBegin { get; set; }

		/// <summary>
		/// Gets or sets the planned complete.
		/// </summary>
		/// <value>The planned complete.</value>
		[XmlAttribute("PlanComp", DataType = "dateTime")]
		public DateTime PlannedComplete { get; set; }

		/// <summary>
		/// Gets or sets the planned depart.
		/// </summary>
		/// <value>The planned depart.</value>
		[XmlAttribute("PlanDep", DataType = "dateTime")]
		public DateTime PlannedDepart { get; set; }

		/// <summary>
		/// Gets or sets the projected service time.
		/// </summary>
		/// <value>The time on stop.</value>
		[XmlAttribute("ProjSer")]
		public int ProjectedServiceTime { get; set; }

		[XmlAttribute]
		public string StopKey { get; set; }


		[XmlAttribute("DriverProjectedDepart", DataType = "dateTime")]
		public DateTime DriverProjectedDepart { get; set; }

		[XmlAttribute("DriverProjectedDelivery", DataType = "dateTime")]
		public DateTime DriverProjectedDelivery { get; set; }

		[XmlAttribute("DeliveryQuantity", DataType = "double")]
		public Double DeliveryQuantity { get; set; }

		[XmlAttribute("DeliveryVolume", DataType = "double")]
		public Double DeliveryVolume { get; set; }

		[XmlAttribute("DeliveryWeight", DataType = "double")]
		public Double DeliveryWeight { get; set; }

		[XmlAttribute("MerchQuantity", DataType = "double")]
		public Double MerchQuantity { get; set; }

		[XmlAttribute("MerchVolume", DataType = "double")]
		public Double MerchVolume { get; set; }

		[XmlAttribute("MerchWeight", DataType = "double")]
		public Double MerchWeight { get; set; }

		/// <summary>
		/// Gets or sets the delivery service time.
		/// </summary>
		[XmlAttribute("DeliveryServiceTime", DataType = "int")]
		public int DeliveryServiceTime { get; set; }

		/// <summary>
		/// Gets or sets the planned service time.
		/// </summary>
		[XmlAttribute("PlannedServiceTime", DataType = "int")]
		public int PlannedServiceTime { get; set; }

		[XmlAttribute("DeliveryPlannedServiceTime", DataType = "int")]
		public int DeliveryPlannedServiceTime { get; set; }


		/// <summary>
		/// Gets or sets a value indicating whether this is a wireless stop.
		/// </summary>	
		[XmlIgnore]
		public bool IsWirelessStop { get; set; }


		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Stop"/>
		/// is marked added. This is true for news stops created on the fly.
		/// It will be used when synch'ing and the server will be told.
		/// </summary>
		/// <value><c>true</c> if is added; otherwise, <c>false</c>.</value>
		[XmlIgnore]
		public bool IsAdded { get; set; }

		public string TripId { get; set; }

		#endregion

		#region CompareTo

		/// <summary>
		/// Compares to.
		/// </summary>
		/// <returns>The to.</returns>
		/// <param name="obj">Object.</param>
		public int CompareTo(object obj)
		{
			// Comparing with anything that is not a Stop, null included, throws.
			if (obj is Stop)
			{
				var otherStop = obj as Stop;

				// If either StopId is null the result is -1 in both directions, so the ordering is
				// not consistent for such stops.
				if (StopId == null || otherStop.StopId == null)
					return -1;

				return StopId.CompareTo(otherStop.StopId);


			}
			else
				throw new ArgumentException("not supported Stop");
		}

		#endregion

		#region ToString

		/// <summary>
		/// Converts to string.
		/// </summary>
		/// <returns>The to string.</returns>
		public override string ToString()
		{
			var ret = String.Empty;

			if (!String.IsNullOrEmpty(StopId))
				ret += "Stop id:" + StopId;

			if (!String.IsNullOrEmpty(StopName))
				ret += " Stop name:" + StopName;

			return ret != string.Empty ? ret : "No Name stop";

		}


		#endregion

		#region Non XML variables for serialization

		/// <summary>
		/// This will be set to the stop id of the labelAid if the parent stop is a shadow stop.
		/// The dbId property will be lost as these stops are transient.
		/// </summary>
		[XmlIgnore]
		public string ShadowStopParentId { get; set; }

		[XmlIgnore]
		[Ignore]
		public Stop ShadowStop { get; set; }

		[XmlIgnore]
		[Ignore]
		public string StopLabel { get => string.IsNullOrEmpty(StopName) ? StopId : StopName; }

		[XmlIgnore]
		[Ignore]
		[JsonIgnore]
		public Trip ParentTrip { get; set; }

		[XmlIgnore]
		[Ignore]
		public Signee Signee
		{
			get => _signee;
			set
			{
				_signee = value;
				// Child ids are keyed to this stop's Id at the moment of assignment.
				_signee?.InitializeDbIds(Id);
			}
		}

		[XmlIgnore]
		public string SignatureNote { get; set; }

		[XmlIgnore]
		[Ignore]
		public List<PalletSurrogate> PalletSurrogates { get; set; }

		[XmlIgnore]
		[Ignore]
		public bool HasExtensions => Extensions != null && Extensions.HasExtensions;

		[XmlIgnore]
		[Ignore]
		public bool HasMeasures => Measures != null && Measures.HasMeasures;

		[XmlIgnore]
		[Ignore]
		public bool HasMeasureChanges => Measures != null && Measures.HasMeasureChanges;

		[XmlIgnore]
		[Ignore]
		public bool HasJobs => Jobs != null && Jobs.Any();

		/// <summary>
		/// Gets all items for a stop by obtaining the items from each job that makes up the stop
		/// </summary>
		/// <value>The items.</value>
		[XmlIgnore]
		[JsonIgnore]
		public List<Item> Items
		{
			get
			{
				var items = new List<Item>();
				ForEachJob(j =>
				{
					if (j.HasItems)
						items.AddRange(j.Items);
				});

				return items;
			}
		}

		[XmlIgnore]
		[Ignore]
		public bool HasContacts => Contacts != null && Contacts.HasContacts;

		[XmlIgnore]
		[Ignore]
		public bool HasRestrictedPurposes => RestrictedPurposes != null && RestrictedPurposes.HasRestrictedPurposes;

		[XmlIgnore]
		[Ignore]
		public bool CanVoidStatus => (Status == RoutingStatus.COMPLETE || HasMissedStatus) && !IsDepot;

		/// <summary>
		/// Job service requests are sent when job service times are captured.
		/// </summary>
		[XmlIgnore]
		[Ignore]
		[JsonIgnore]
		public bool CanSendJobServiceRequest => Resolver.Resolve<IConfiguration>().JobServiceTime != CaptureJobServiceTime.Never;

		[XmlIgnore]
		[Ignore]
		public bool HasFinalStatus => (Status == RoutingStatus.COMPLETE
			|| Status == RoutingStatus.DEPART
			|| Status == RoutingStatus.GROUPED
			|| Status == RoutingStatus.EXCEPTION
			|| Status == RoutingStatus.TRANSFERRED
			|| HasMissedStatus);

		[XmlIgnore]
		[Ignore]
		public bool HasMissedStatus => Status == RoutingStatus.MISSED || Status == RoutingStatus.MISSWITHOUTATTEMPT;

		public bool IsDepot => IsStartOrFinalDepot || IsIntermediateDepot;
		public bool IsIntermediateDepot => StopType == StopTypes.RECHARGE || StopType == StopTypes.ADHOCDEPOT;


		public bool IsStartOrFinalDepot => StopType == StopTypes.STARTDEPOT || StopType == StopTypes.FINALDEPOT;
		public bool IsStartDepot => StopType == StopTypes.STARTDEPOT;
		public bool IsFinalDepot => StopType == StopTypes.FINALDEPOT;
		public bool IsAdHocDepot => StopType == StopTypes.ADHOCDEPOT;

		/// <summary>
		/// A depot with no jobs counts as a reconcile stop; a depot with jobs counts only if every
		/// job is a reconcile job.
		/// </summary>
		public bool IsReconcileStop => IsDepot && (HasJobs ? Jobs.All(j => j.IsReconcileJob) : true);
		[XmlIgnore]
		public ReconcileType ReconcileType
		{
			// Resolved lazily on first read from StopType: STARTDEPOT gives RECONCILEDEPART,
			// FINALDEPOT gives RECONCILEARRIVE, anything else NOTRECONCILESTOP. The result is
			// cached, so a later change of StopType does not alter it unless the value is reset to
			// UNDEFINED.
			get
			{
				if (_reconcileType == ReconcileType.UNDEFINED)
				{
					if (StopType == StopTypes.STARTDEPOT)
					{
						_reconcileType = ReconcileType.RECONCILEDEPART;
					}
					else if (StopType == StopTypes.FINALDEPOT)
					{
						_reconcileType = ReconcileType.RECONCILEARRIVE;
					}
					else
					{
						_reconcileType = ReconcileType.NOTRECONCILESTOP;
					}
				}
				return _reconcileType;
			}
			set => _reconcileType = value;
		}
		[XmlIgnore]
		public bool IsArriveReconciled { get; set; }
		[XmlIgnore]
		public DateTime ArriveReconcileStartTime { get; set; }
		[XmlIgnore]
		public bool IsDepartReconciled { get; set; }
		[XmlIgnore]
		public DateTime DepartReconcileStartTime { get; set; }
		[XmlIgnore]
		public DateTime LastSyncTime { get; set; }

		[XmlIgnore]
		[Ignore]
		[JsonIgnore]
		public HashSet<string> ItemBarcodesToIgnore { get; set; }

		[XmlIgnore]
		public string ItemBarcodesToIgnoreCSL
		{
			// Persists the ignore set as comma-separated text, since the HashSet itself is not
			// stored.
			get => ItemBarcodesToIgnore.CollectionToString(",");

			set => ItemBarcodesToIgnore = value.StringToHashSet(',');
		}


		[XmlIgnore]
		public bool IsRestorePointStop { get; set; }

		[XmlIgnore]
		[Ignore]
		public bool IsBreak => StopTypesUtil.IsBreak(StopType);

		[XmlIgnore]
		[Ignore]
		public bool IsCustomerStop => !IsDepot && !IsBreak;

		/// <summary>
		/// True where geosense arrives at this kind of stop (depot or customer stop, as configured).
		/// </summary>
		public static bool IsGeosenseOrGeosenceGpsLaterTrip(Stop stop)
		{
			var config = Resolver.Resolve<IConfiguration>();
			return (stop.IsDepot && config.EnableAutoArriveAtDepots) || (stop.IsCustomerStop && config.EnableAutoArriveAtCustomerStops);
		}

		[XmlIgnore]
		public bool IsAutoArrive { get; set; }
		[XmlIgnore]
		public bool IsAutoComplete { get; set; }

		[XmlIgnore]
		public DateTime GreenTime { get; set; }

		[XmlIgnore]
		public DateTime YellowTime { get; set; }


		[XmlIgnore]
		[Ignore]
		public bool AllJobsCompleted => HasJobs ? Jobs.All(j => j.HasFinalStatus) : false;

		[XmlIgnore]
		[Ignore]
		public bool AllJobsCompletedOrSkipped => HasJobs ? Jobs.All(j => j.HasFinalOrSkipStatus) : false;

		[XmlIgnore]
		[Ignore]
		public bool AllDependencyPickupsCompleted
		{
			get
			{
				var ret = true;

				if (HasJobs && (StopType.IsDelivery() || StopType == StopTypes.BOTH) && Jobs.Any(j => j.HasDependencies))
				{
					ret = Jobs.Where(j => j.HasDependencies).All(j => j.AreDependencyPickupsCompleted);
				}

				return ret;
			}
		}

		[XmlIgnore]
		[Ignore]
		public bool AllGeoDependencyPickupsCompleted
		{
			get
			{
				var ret = true;

				if (HasJobs && (StopType.IsDelivery() || StopType == StopTypes.BOTH) && Jobs.Any(j => j.HasDependencies))
				{
					// Dependent jobs whose parent stop is in this stop's geo group are skipped,
					// because they are completed together with this stop.
					ret = Jobs.Where(j => j.HasDependencies && !ContainsGeoStop(j.ParentStop)).All(j => j.AreDependencyPickupsCompleted);
				}

				return ret;
			}
		}

		public bool ContainsGeoStop(Stop stop) => GeoStops?.Contains(stop) == true;

		/// <summary>
		/// Can we allow drop off only if dependency model pickups are completed
		/// </summary>
		/// <value><c>true</c> if allow drop off only; otherwise, <c>false</c>.</value>
		[XmlIgnore]
		[Ignore]
		public bool AllowDropOffOnly
		{
			get
			{
				if (StopType.IsDelivery() || StopType == StopTypes.BOTH || StopType == StopTypes.RECHARGE)
				{
					// True when any one job has its non-geo pickups completed, unlike the
					// All-based checks above; null Jobs gives false.
					return Jobs?.Any(j => j.AreDependencyNonGeoPickupsCompleted) == true;
				}

				return false;
			}
		}


		[XmlIgnore]
		[Ignore]
		public bool AllNonGeoDependencyPickupsCompleted
		{
			get
			{
                var ret = true;

				if (HasJobs && (StopType.IsDelivery() || StopType == StopTypes.BOTH) && Jobs.Any(j => j.HasDependencies))
				{
					// Unlike the geo variant, this checks every job, not only those with
					// dependencies.
					ret = Jobs.All(j => j.AreDependencyNonGeoPickupsCompleted);
				}

				return ret;
			}
		}

		[XmlIgnore]
		[Ignore]
		public bool AllNonGeoDependencyPickupsFinished
		{
			get
			{
				var ret = true;

				if (HasJobs && (StopType.IsDelivery() || StopType == StopTypes.BOTH) && Jobs.Any(j => j.HasDependencies))
				{
					ret = Jobs.All(j => j.AreDependencyNonGeoPickupsFinished);
				}

				return ret;
			}
		}

        [XmlIgnore]
        [Ignore]
        public List<string> AlternateCustomersList { get; private set; }

		/// <summary>
		/// Gets a value indicating whether this instance has pending jobs.
		/// </summary>
		/// <value><c>true</c> if this instance has pending jobs; otherwise, <c>false</c>.</value>
		public bool HasPendingJobs => HasJobs ? Jobs.Any(j => j.Status.IsPending()) : false;

		/// <summary>
		/// Gets a value indicating whether any of or our child jobs has items
		/// </summary>
		/// <value><c>true</c> if this instance has items; otherwise, <c>false</c>.</value>
		public bool HasItems => HasJobs && Jobs.Any(j => j.HasItems);

		/// <summary>
		/// Gets a value indicating whether any of our jobs have pending items
		/// </summary>
		/// <value><c>true</c> if this instance has pending items; otherwise, <c>false</c>.</value>
		public bool HasPendingItems => HasJobs && Jobs.Any(j => j.HasPendingItems);

		
		/// <summary>
		/// Gets a value indicating whether this instance has just empty pending items.
		/// </summary>
		/// <value><c>true</c> if this instance has just empty pending items; otherwise, <c>false</c>.</value>
		public bool HasJustEmptyPendingItems => HasJobs && Jobs.All(j => j.Items?.All(i => (i.PurposeId == "-1" && i.Status == RoutingStatus.PENDING)  || i.Status != RoutingStatus.PENDING) == true);

		/// <summary>
		/// Gets a value indicating whether this instance has pending pallet surrogates.
		/// </summary>
		/// <value><c>true</c> if this instance has pending pallet surrogates.</value>
		public bool HasPendingPallets => PalletSurrogates != null && PalletSurrogates.Any(p => p.Status.IsPending());

		/// <summary>
		/// Gets a value indicating whether this instance has completed items.
		/// </summary>
		/// <value><c>true</c> if this instance has completed items; otherwise, <c>false</c>.</value>
		public bool HasCompletedItems => HasJobs && Jobs.Any(j => j.HasCompletedItems);

		/// <summary>
		/// Gets a value indicating whether this instance has scanned items.
		/// </summary>
		/// <value><c>true</c> if this instance has scanned items; otherwise, <c>false</c>.</value>
		public bool HasScannedItems => HasJobs && Jobs.Any(j => j.HasScannedItems);

		/// <summary>
		/// Is a scan required to complete the Stop
		/// </summary>
		/// <value><c>true</c> if scan required; otherwise, <c>false</c>.</value>
		public bool ScanRequired
		{
			get
			{
				var config = Resolver.Resolve<IConfiguration>();

				// Start and final depots use their reconcile settings only when they are reconcile
				// stops; otherwise they fall through to the general ScanRequired.
				if (IsStartDepot && IsReconcileStop)
				{
					return config.StartDepotReconcileScanRequired;
				}
				else if (IsFinalDepot && IsReconcileStop)
				{
					return config.FinalDepotReconcileScanRequired;
				}
				else if (IsAdHocDepot)
				{
					// An ad hoc depot needs a scan only for arrive or depart reconciling; any
					// other reconcile type gives false and never reaches the general setting.
					if (ReconcileType == ReconcileType.RECONCILEARRIVE)
					{
						return config.AdHocDepotArriveScanRequired;
					}
					else if (ReconcileType == ReconcileType.RECONCILEDEPART)
					{
						return config.AdHocDepotDepartScanRequired;
					}
					return false;
				}
				return config.ScanRequired;
			}
		}

		/// <summary>
		/// Gets a total count of the child job items
		/// </summary>
		/// <value>The item count.</value>
		public int ItemCount
		{
			get
			{
				int count = 0;

				if (HasJobs)
				{
					count = Jobs.Sum(j => j.ItemCount);
				}

				return count;
				
			}
		}

		/// <summary>
		/// Gets a value indicating whether we have any items in the FINISHED state
		/// </summary>
		/// <value><c>true</c> if has finished items; otherwise, <c>false</c>.</value>
		public bool HasFinishedItems => Jobs?.Any(j => j.HasFinishedItems) == true;

		/// <summary>
		/// Gets a value indicating whether we have all items in the FINISHED state
		/// </summary>
		/// <value><c>true</c> if has finished all items; otherwise, <c>false</c>.</value>
		public bool HasFinishedAllItems
		{
			get
			{
				// Null Jobs gives false, but an empty list gives true.
				var ret = false;

				if (Jobs != null)
				{
					ret = true;
					foreach (var j in Jobs)
					{
						if (!j.HasFinishedAllItems)
						{
							return false;
						}
					}
				}

				return ret;
			}
		}

		public bool HasDependentStops => HasJobs ? Jobs.Any(j => j.HasDependencies) : false;

        [Obsolete("Use the HasDependentStops property instead.")]
        public bool HasDependantStops => HasDependentStops;

		[JsonIgnore]
		public IEnumerable<Job> FinishedJobs => Jobs.Where(j => j.HasFinishedStatus);

		[XmlIgnore]
		[Ignore]
		[JsonIgnore]
		public List<Stop> DependentStops
		{
			get
			{
				if (!HasDependentStops)
				{
					return new List<Stop>();
				}

				var ret = new List<Stop>();

				Jobs.Where(j => j.HasDependencies).ForEach(j => ret.AddRange(j.DependentStops));

				return ret;
			}
		}

		[XmlIgnore]
		[Ignore]
		[JsonIgnore]
        [Obsolete("Use the DependentStops property instead.")]
        public List<Stop> DependantStops => DependentStops;


		/// <summary>
		/// Gets or sets the geo stops.
		/// </summary>
		/// <value>The geo stops.</value>
		[XmlIgnore]
		[Ignore]
		[JsonIgnore]
		public List<Stop> GeoStops { get; set; }

		/// <summary>
		/// Gets the geo stops for receipt.
		/// </summary>
		/// <value>The geo stops for receipt.</value>
		[XmlIgnore]
		[Ignore]
		public IEnumerable<Stop> GeoStopsForReceipt => GeoStops?.Distinct().Where(s => s.StopId != StopId);

		[XmlIgnore]
		[Ignore]
		[JsonIgnore]
		public bool ReportChildsFd
		{
			get => _reportChildsFd;
			set => _reportChildsFd = value;
		}

		[XmlIgnore]
		public string OriginalStopId { get; set; }

		[XmlIgnore]
		[JsonIgnore]
		public bool Highlighted { get; set; }
		#endregion

		#region Functions

		/// <summary>
		/// Initialize the specified stop instance.
		/// </summary>
		/// <param name="trip">Trip.</param>
		public void Initialize(Trip trip)
		{
			// This must run before anything that reads ParentTrip, such as PersonCount or
			// SetGeoStops, because those dereference it without a null check.
			TripId = trip.Id;
			ParentTrip = trip;
			// Child objects take this stop's Id as their db key, so Id must be set before
			// Initialize is called.
			StopNavigationProperties?.InitializeDbIds(Id);
			Signee?.InitializeDbIds(Id);
			if (HasContacts)
				Contacts.InitializeDbIds(Id);
			if (HasRestrictedPurposes)
				RestrictedPurposes.InitializeDbIds(Id);
			if (HasExtensions)
				Extensions.IntializeItems(Id);
			// Each member is initialised only when it holds content, so empty or null members are
			// skipped.
			if (HasNotifications)
				Notifications.IntializeItems(Id);
			if (HasMeasures)
				Measures.IntializeItems(Id);
		}

		/// <summary>
		/// Clone this stop quickly by not cloning the child stops or our jobs.
		/// Note some of these data mmenbers are not base types so we need copy them seperately.
		/// </summary>
		/// <returns>The stop sub.</returns>
		public Stop ShallowCloneStop()
		{
			// Jobs and GeoStops start as new empty lists, so the clone never shares those lists
			// with the source; ParentTrip and TripId are copied, so the clone belongs to the same
			// trip.
			var newStop = new Stop
			{
				// Init all the generic params
				PlannedArrive = this.PlannedArrive,
				PlannedDepart = this.PlannedDepart,
				StopName = this.StopName,
				PalletSurrogates = new List<PalletSurrogate>(),

				//fields specific to sub stop
				Sequence = Sequence,
				OldSequence = OldSequence,
				Latitude = this.Latitude,
				Longitude = this.Longitude,
				GeoStop = this.GeoStop,
				Address = this.Address,
				Address2 = this.Address2,
				City = this.City,
				PCode = this.PCode,
				Country = this.Country,
				PhoneNumber = this.PhoneNumber,
				MobileNumber = this.MobileNumber,
				ContactName = this.ContactName,
				State = this.State,
				Comment = this.Comment,
				AllowMiss = AllowMiss,
				NoMiss = NoMiss,
				LocationType = this.LocationType,
				LocationUse = this.LocationUse,
				Geofence = this.Geofence,
				GeofenceUnits = this.GeofenceUnits,
				Open = this.Open,
				Close = this.Close,
				ProjectedArrive = this.ProjectedArrive,
				ArrivedTime = this.ArrivedTime,
				ProjectedDepart = this.ProjectedDepart,
				TimeOnStop = this.TimeOnStop,
				CustomerNumber = this.CustomerNumber,
				LocationKey = this.LocationKey,
				StopType = this.StopType,
				Status = this.Status,
				StopKey = this.StopKey,
				DriverProjectedDepart = this.DriverProjectedDepart,
				DriverProjectedDelivery = this.DriverProjectedDelivery,
				DeliveryQuantity = this.DeliveryQuantity,
				DeliveryVolume = this.DeliveryVolume,
				DeliveryWeight = this.DeliveryWeight,
				MerchQuantity = this.MerchQuantity,
				MerchVolume = this.MerchVolume,
				MerchWeight = this.MerchWeight,
				DeliveryServiceTime = this.DeliveryServiceTime,
				PlannedServiceTime = this.PlannedServiceTime,
				DeliveryPlannedServiceTime = this.DeliveryPlannedServiceTime,
				IsWirelessStop = this.IsWirelessStop,
				GeoStops = new List<Stop>(),
				Jobs = new List<Job>(),
				ParentTrip = this.ParentTrip,

				TripId = this.TripId,
				StopVoided = this.StopVoided,
				IsFinalStatusMessageQueued = this.IsFinalStatusMessageQueued,
				AuthSignerRequired = this.AuthSignerRequired,
				KeepOpenSourceStopDbId = this.KeepOpenSourceStopDbId,
				AlternateCustomers = this.AlternateCustomers,
				IsUnloadCartMember = this.IsUnloadCartMember,
				IsLoadCartMember = this.IsLoadCartMember,
				UnloadCartGroupId = this.UnloadCartGroupId,
				SelectedReceipt = this.SelectedReceipt,
				AlreadySpentTime = this.AlreadySpentTime,
				StartTime = this.StartTime,
				FreezeTime = this.FreezeTime,
				IsRevisit = this.IsRevisit,
				LastStatusChange = this.LastStatusChange,
				AttemptedAutoEnroute = this.AttemptedAutoEnroute,
				IsCompleteIntentSent = this.IsCompleteIntentSent,
				PrintReceipt = this.PrintReceipt,
			};

			// The old group is copied without the source stop, and the clone is added in its
			// place, so the clone's group never points back to the original.
			if (GeoStops != null)
			{
				GeoStops.ForEach(s =>
				{
					if (s != this)
					{
						newStop.GeoStops.Add(s);
					}
				});
			}
			newStop.GeoStops.Add(newStop);

			if (PalletSurrogates?.Any() == true)
			{
				PalletSurrogates.ForEach(p =>
				{
					// Each surrogate is rebuilt around the same pallet, and the item list is
					// filled from the original's items rather than reusing the original surrogate.
					var clone = new PalletSurrogate(p.Pallet);
					clone.Items.AddRange(p.Items);
					newStop.PalletSurrogates.Add(clone);
				});
			}

			return newStop;
		}

		/// <summary>
		/// Clone this stop to save into a users device.
		/// This involves creating new child sub classes.
		/// </summary>
		/// <returns>The stop.</returns>
		public Stop CloneStop(bool includeJobs = true)
		{
			// Ok deep clone the stop and ourself
			var newStop = ShallowCloneStop();

			// And set any class level variables
			if (Signee != null)
				newStop.Signee = Signee.CloneSignee(newStop.Id);

			// These Clone helpers are called even when the source member is null, so they must
			// accept a null argument.
			newStop.Contacts = Contacts.CloneContacts(Contacts, newStop.Id);
			newStop.Extensions = Extensions.CloneExtensions(Extensions, newStop.Id);
			newStop.Measures = Measures.CloneMeasures(Measures, newStop.Id);
			newStop.RestrictedPurposes = RestrictedPurposes.CloneRestrictedPurposes(RestrictedPurposes, newStop.Id);
			// Surrogates are bound to the new stop here, after the shallow clone built them.
			newStop.PalletSurrogates?.ForEach(ps => ps.Initialize(newStop));

			if (includeJobs && HasJobs)
			{
				Jobs.ForEach(j =>
				{
					// Each job is cloned against newStop, so the cloned jobs point to the clone
					// rather than to this stop.
					var newJob = j.CloneJob(newStop, true, false);
					newStop.Jobs.Add(newJob);
				});
			}

			return newStop;
		}

		/// <summary>
		/// Set the Stops that we will inform of any status changes.
		/// </summary>
		/// <param name="geoStopsEnabled">Enable geo stops.</param>
		public void SetGeoStops(bool geoStopsEnabled)
		{
			// With grouping off, or for depots and breaks, the group is just this stop, so status
			// changes reach only itself.
			if (!geoStopsEnabled || IsDepot || IsBreak)
			{
				GeoStops = new List<Stop> { this };
			}
			else
			{
				// The match includes this stop itself when it is a customer stop, because its own
				// GeoStop and pending state always match. ParentTrip must be set first.
				GeoStops = ParentTrip.Stops.Where(s => IsGeoStopMatch(s)).ToList();
			}
		}

		public void AddJob(Job job)
		{
			if (Jobs == null)
			{
				Jobs = new List<Job>();
			}
			Jobs.Add(job);

			job.Initialize(this);
		}

		/// <summary>
		/// Determines if the passed stop is a geo stop match for this one
		/// </summary>
		/// <returns><c>true</c> if this instance is geo stop match the specified stop; otherwise, <c>false</c>.</returns>
		/// <param name="stop">Stop.</param>
		public bool IsGeoStopMatch(Stop stop)
		{
			// Stops group only when they share the GeoStop number and the candidate is a customer
			// stop; depots and breaks never join a group.
			if (stop.GeoStop == GeoStop && stop.IsCustomerStop)
			{
				// If the status are the same, then either both are active or completed stops
				// other wise these are snooze stops, even if these match, we don't want to group them
				return Status.IsPending().Equals(stop.Status.IsPending());
			}

			return false;
		}

		[XmlIgnore]
		public int T2020LastServiceLUID { get; set; }

		[XmlIgnore]
		public bool Is2020ServerSynced { get; set; }

		/// <summary>
		/// Gets or sets the stop db id for a KeptOpen stop
		/// </summary>
		[XmlIgnore]
        public string KeepOpenSourceStopDbId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Stop"/> has keep open items.
        /// </summary>
        /// <value><c>true</c> if has keep open items; otherwise, <c>false</c>.</value>
        [XmlIgnore]
		[Ignore]
		public bool HasKeepOpenItems { get; set; }

		/// <summary>
		/// Determines whether the specified code matches our customer code, or any of our alternates
		/// </summary>
		/// <returns><c>true</c> if the specified code matches this stop; otherwise, <c>false</c>.</returns>
		/// <param name="code">Code.</param>
		public bool MatchCustomerCode(string code)
		{
			// An empty or null code never matches, even when CustomerNumber is also empty.
			if (string.IsNullOrEmpty(code))
			{
				return false;
			}

			if (code == CustomerNumber)
			{
				return true;
			}

			return AlternateCustomersList?.Contains(code) == true;

		}

		/// <summary>
		/// Gets or sets the stop invoance.
		/// </summary>
		/// <value>The stop invoice.</value>
		[XmlIgnore]
		[Ignore]
		public StopInvoice StopInvoice { get; set; }

		/// <summary>
		/// Clears the payment data.
		/// </summary>
		/// <param name="sentComplete">If set to <c>true</c> sent complete.</param>
		public void ClearPaymentData(bool sentComplete)
		{
		}

		[XmlIgnore]
		public DateTime EnroutedTime { get; set; }

		[XmlIgnore]
		public DateTime ArrivedTime { get; set; }

		[XmlIgnore]
		public DateTime DepartTime { get; set; }

		[XmlIgnore]
		public TimeSpan TimeOnStop { get; set; }

		[XmlIgnore]
		public int AlreadySpentTime { get; set; }

		[XmlIgnore]
		public DateTime StartTime { get; set; }

		[XmlIgnore]
		public TimeSpan FreezeTime { get; set; }

		/// <summary>
		/// Indicates that the stop was skipped for any reason.
		/// </summary>
		/// <value><c>true</c> if skipped in geo fence; otherwise, <c>false</c>.</value>
		[XmlIgnore]
		public bool SkippedInGeoFence { get; set; }

		/// <summary>
		/// Indicates that the stop is within the GeoFence, not same as Enroute
		/// </summary>
		[Ignore]
		[XmlIgnore]
		public bool IsInGeoFence { get; set; }


		/// <summary>
		/// Lower values sort first: 1 in progress, 2 inside the geofence and not final, 3 final, 4
		/// skipped, then 4 + Sequence for other open stops. Example: a pending stop with Sequence 3
		/// gives 7.
		/// </summary>
		[XmlIgnore]
		public int Priority
		{
			get
			{
				if (InProgress)
				{
					return 1;
				}

				// The geofence check must come before the final-status check so open stops inside
				// the fence rank above finished ones.
				if (IsInGeoFence && !HasFinalStatus)
				{
					return 2;
				}


				if (HasFinalStatus)
				{
					return 3;
				}
				else
				{
					if (Status == RoutingStatus.SKIP)
					{
						return 4;
					}

					return 4 + Sequence;
				}

			}
		}

		/// <summary>
		/// Set to true if the Stop has been Enroute or Started 
		/// </summary>
		/// <value><c>true</c> if in progress; otherwise, <c>false</c>.</value>
		[Ignore]
		[XmlIgnore]
		public bool InProgress => Status == RoutingStatus.ENROUTE || IsStarted;

		/// <summary>
		/// Determine when the Stop is in an active Started state
		/// Either ARRIVE, BEGIN, or DELAYED
		/// </summary>
		/// <value><c>true</c> if is started; otherwise, <c>false</c>.</value>
		[Ignore]
		[XmlIgnore]
		public bool IsStarted => Status == RoutingStatus.ARRIVE || Status == RoutingStatus.BEGIN || Status == RoutingStatus.DELAYED;

		[Ignore]
		[XmlIgnore]
		public long ETA
		{
			get
			{
				// Milliseconds until ProjectedArrive, floored at 0 once that time has passed.
				// Example: arrival 90 seconds away gives 90000.
				var eta = System.Convert.ToInt64((ProjectedArrive - DateTime.Now).TotalMilliseconds);
				return (eta > 0) ? eta : 0;
			}
		}

		public bool EqualsETA(Stop stop)
		{
			return ProjectedArrive == stop.ProjectedArrive;
		}

		[Ignore]
		[XmlIgnore]
		public RoutingStatus? GeostopFutureStatus { get; set; }

		[XmlIgnore]
		public bool IsFinalStatusMessageQueued { get; set; }

		[XmlIgnore]
		public bool NotificatonsWereConfirmed { get; set; }

		[XmlIgnore]
		public bool AuthSignerRequired { get; set; }

		[XmlIgnore]
		[Ignore]
		public Stop AuthSignerKeptOpenStop { get; set; }

		/// <summary>
		/// Is this stop a load cart stop
		/// </summary>
		/// <value><c>true</c> if is load cart stop; otherwise, <c>false</c>.</value>
		[XmlIgnore]
		public bool IsUnloadCartMember { get; set; }

		/// <summary>
		/// Set to true if the system generated this stop and used the delivery stop and delivery job attributes
		/// This could be used to aggregate work completion based on the end Load Cart Stop Status
		/// </summary>
		/// <value><c>true</c> if is load cart stopg; otherwise, <c>false</c>.</value>
		[XmlIgnore]
		public bool IsLoadCartMember { get; set; }

		/// <summary>
		/// Gets or sets the unload cart group identifier.
		/// </summary>
		/// <value>The unload cart group identifier.</value>
		[XmlIgnore]
		public string UnloadCartGroupId { get; set; }

		[XmlIgnore]
		public bool IsCompleteIntentSent { get; set; }

		public bool IsPickup => StopType.IsPickup();

		public bool IsDelivery => StopType.IsDelivery();

        /// <summary>
        /// Returns true if this stop contains any notification messages
        /// </summary>
        /// <returns></returns>
        public bool HasNotifications => Notifications != null && Notifications.Any();

        /// <summary>
        /// Returns true if this stop contains at least one email recipient notifiaction message
        /// </summary>
        /// <returns></returns>
        public bool HasNotificationEmails => Notifications != null && Notifications.Emails != null && Notifications.Emails.EmailIds != null && Notifications.Emails.EmailIds.Any();

        /// <summary>
        /// Returns true if this stop contains at least one phone recipient notification message.
        /// </summary>
        /// <returns>The notification phones.</returns>
        public bool HasNotificationPhones => Notifications != null && Notifications.Phones != null && Notifications.Phones.PhoneIds != null && Notifications.Phones.PhoneIds.Any();

        /// <summary>
        /// Returns true if this stop contaisn at least one text recipient notification message.
        /// </summary>
        /// <returns>The notification texts.</returns>
        public bool HasNotificationTexts => Notifications != null && Notifications.Texts != null && Notifications.Texts.TextIds != null && Notifications.Texts.TextIds.Any();


		/// <summary>
		/// Gets a value indicating whether all of the jobs of this instance require purpose matches.
		/// </summary>
		/// <value><c>true</c> if purpose match required; otherwise, <c>false</c>.</value>
		public bool PurposeMatchRequired => HasJobs ? Jobs.Any(j => j.PurposeMatchRequired) : false;

		[XmlIgnore]
		public bool IsScanRouteStop { get; set; }

		[XmlIgnore]
		public DateTime LastStatusUpdateTime { get; set; } 

		/// <summary>
		/// Same rules as GetCompletionOperation, applied to this stop alone.
		/// </summary>
		public CompleteOperation CompleteOperation => GetCompletionOperation(new[] { this });

		/// <summary>
		/// Override this method so we can convert the incorrectly cast time values from the XML post parse
		/// </summary>
		public override void OnXmlDeserialized()
		{
			// Note we need to conver these dates
			EarliestTime = EarliestTime.FixWGlnDateTime();
			// Every deserialized time window and planned or projected time goes through the same
			// correction, and jobs are corrected too; a new DateTime field read from XML needs the
			// same line.
			LatestTime = LatestTime.FixWGlnDateTime();
			SelectedWindowEarliestTime = SelectedWindowEarliestTime.FixWGlnDateTime();
			SelectedWindowLatestTime = SelectedWindowLatestTime.FixWGlnDateTime();
			ProjectedArrive = ProjectedArrive.FixWGlnDateTime();
			ProjectedDepart = ProjectedDepart.FixWGlnDateTime();
			PlannedArrive = PlannedArrive.FixWGlnDateTime();
			PlannedBegin = PlannedBegin.FixWGlnDateTime();
			PlannedComplete = PlannedComplete.FixWGlnDateTime();
			PlannedDepart = PlannedDepart.FixWGlnDateTime();
			Jobs?.ForEach(j => j.OnXmlDeserialized());
		}

		public void ForEachJob(JobAction jobAction)
		{
			if (HasJobs)
			{
				Jobs.ForEach(j => jobAction(j));
			}
		}

		public void ForEachItem(ItemAction itemAction)
		{
			ForEachJob(j => j.ForEachItem(itemAction));
		}

		/// <summary>
		/// Clear the completion reason.
		/// </summary>
		public void ClearReason()
		{
			ReasonType = ReasonType.Undefined;
			ReasonId = null;
			ReasonNote = null;
		}

		public void ClearSignatureNote()
		{
			SignatureNote = null;
		}

		public bool OkToSendGeoStopStatus => HasFinalStatus && !IsFinalStatusMessageQueued;

		public bool IsMandatoryBreakDelivery
		{
			get
			{
				var config = Resolver.Resolve<IConfiguration>();

				// The expression is evaluated against this stop's Id, and the break counts only if
				// its projected span is over one second.
				if (!string.IsNullOrEmpty(config.MandatoryBreakExpression) && Resolver.Resolve<ConditionExpressionHelper>().EvaluateConditionExpression(config.MandatoryBreakExpression, Id))
				{
					return MandatoryBreakPeriod.TotalSeconds > 1;
				}
				return false;
			}
		}

        [XmlIgnore]
        [Ignore]
        public TimeSpan MandatoryBreakPeriod => ProjectedDepart - ProjectedArrive;

        [XmlIgnore]
        [Ignore]
		public string CustomerSignatureImage
		{
			get
			{
                // Returns null outside 2020 mode; otherwise a jpg data URI around the scaled
                // signature.
                if (!Resolver.Resolve<IConfiguration>().Is2020Mode)
                {
                    return null;
                }

				var base64 = Resolver.Resolve<ICustomerSignatureService>().GetScaledBase64Signature(Id);
				return "data:image/jpg;base64," + base64;
			}
		}
		
		/// <summary>
		/// Check if the stop is a revisited one
		/// </summary>
		[XmlIgnore]
		public bool IsRevisit { get; set; }
		#endregion

		#region Functions
		/// <summary>
		/// Picks one completion granularity for a set of stops. ITEM wins outright and stops the
		/// scan; JOB overrides STOP; STOP only fills in when nothing stricter was found. With no
		/// stops, or no condition true, the route-level setting is returned.
		/// </summary>
		public static CompleteOperation GetCompletionOperation(IEnumerable<Stop> stops)
		{
			CompleteOperation? ret = null;
			var config = Resolver.Resolve<IConfiguration>();

			if (stops?.Any() == true)
			{
				var propertyExtractor = Resolver.Resolve<PropertyExtractor>();

				foreach (var stop in stops)
				{
					// Each expression falls back to false when it cannot be evaluated, so a bad or
					// empty condition never selects that level.
					if (propertyExtractor.SafeEvaluateExpression<bool>(config.StopCompletionOnItemCondition, stop, () => false))
					{
						//Item level is the most strict so setting here even if the others may of been set, we return right away
						ret = CompleteOperation.ITEM;
						// ITEM is the strictest level, so no later stop can change the answer and
						// the loop can end early.
						break;
					}
					else if (propertyExtractor.SafeEvaluateExpression<bool>(config.StopCompletionOnJobCondition, stop, () => false))
					{
						ret = CompleteOperation.JOB;
					}
					else if (propertyExtractor.SafeEvaluateExpression<bool>(config.StopCompletionOnStopCondition, stop, () => false))
					{
						// Null-coalescing keeps an earlier JOB result from being downgraded by a
						// later stop that only matches the stop condition.
						ret = ret ?? CompleteOperation.STOP;
					}
				}
			}
			// Example: stops A (job condition true) and B (stop condition true) give JOB; an empty
			// list gives config.RouteCompleteOperation.
			return ret ?? config.RouteCompleteOperation;
		}

		#endregion
	}
}
