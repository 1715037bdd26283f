/*
 * Runs a vehicle inspection workflow on the device: it tracks which safety check is underway
 * (pre-trip, post-trip, mid-trip hook or drop), builds inspection records whose forms are
 * instantiated from template forms, and closes them out. Storage work is passed to DvirSqlService
 * or DatabaseService, while this class rebuilds the object graph of record, forms, zones and
 * points by loading each form and then its zones and each zone's points in separate queries.
 * Completing an inspection stamps the record, saves one last-inspection record per form, then
 * keeps, clears or deletes template forms according to the inspection type before asking the poll
 * service to send completed records. The workflow state and two mandatory-inspection flags are
 * cached in nullable fields and mirrored in a key-value store, so they are read from the store
 * once and written back on every assignment. Services that take part are injected as properties or
 * resolved lazily from the container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Helpers;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Persistence;
using Ralbebex.Mobile.Persistence.Dvir.Interfaces;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Xml;
using Unity;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Core.Enums;
using GARVEVEX.Foundation.Ui.Dialogs;

using AppEnums = Ralbebex.Mobile.Dvir.Model.Enums.ModelEnums;
using Core = Ralbebex.Mobile.Core;
using Models = Ralbebex.Mobile.Core.Models;

using Ralbebex.Mobile.Persistence.Interfaces;
using GARVEVEX.Foundation.Core.Models;


namespace Ralbebex.Mobile.Dvir.Services
{
	/// <summary>
	/// Implements both IInspectionService and IDvirSqlService; most IDvirSqlService-style calls
	/// here forward to the IDvirSqlService resolved from the container, and one member is
	/// implemented explicitly to expose the raw form query.
	/// </summary>
	public class InspectionService : IInspectionService, IDvirSqlService
	{
		[Dependency]
		public IUnityContainer Container { get; set; }

		[Dependency]
		public ILoggerService Logger { get; set; }

		[Dependency]
		public Core.Interfaces.IConfiguration Config { get; set; }

		[Dependency]
		public Core.Interfaces.Models.IDeviceInfo DeviceInfo { get; set; }

		[Dependency]
		public IDvirDatabaseService DatabaseService { get; set; }

		/// <summary>
		/// Resolved through Resolver on every access rather than cached, unlike the
		/// container-backed properties below.
		/// </summary>
		public IImageServerMediaDBService MediaDBService => Resolver.Resolve<IImageServerMediaDBService>();

		/// <summary>
		/// Resolved from Container on first access and kept in the backing field, so Container must
		/// already be injected before the first read.
		/// </summary>
		public IDvirPollService DvirPollService => _dvirPollService ?? ( _dvirPollService = Container.Resolve<IDvirPollService>() );
		private IDvirPollService _dvirPollService;

		/// <summary>
		/// Target of most reads and writes in this class; cached after the first resolution in the
		/// same way as the poll service.
		/// </summary>
		public IDvirSqlService DvirSqlService => _dvirSqlService ?? ( _dvirSqlService = Container.Resolve<IDvirSqlService>() );
		private IDvirSqlService _dvirSqlService;

		public IAssetStateService AssetStateService => _assetStateService ?? ( _assetStateService = Container.Resolve<IAssetStateService>() );
		private IAssetStateService _assetStateService;

		public IDvscUiService DvscUiService => Resolver.Resolve<IDvscUiService>();

		/// <summary>
		/// Copies the two organization flags for formal inspection and defect pictures from the
		/// inspection properties into the shared configuration.
		/// </summary>
		public void SetConfigValues( InspectionProperties inspectionProps )
		{
			Config.FormalInspection = inspectionProps.GetBoolProperty( AppEnums.OrgConfig.FormalInspection );
			Config.DefectPictureRequired = inspectionProps.GetBoolProperty( AppEnums.OrgConfig.EnableDefectPics );
		}

		public bool IsInspectionForHookMandatory
		{
			get
			{
				// On the first read the stored value is fetched and assigned through the setter,
				// which caches it and writes it back to the store; later reads return the cached
				// value without touching the store.
				if ( !_isInspectionForHookMandatory.HasValue )
				{
					IsInspectionForHookMandatory = Resolver.Resolve<IKeyValueStoreService>().GetBool( "IsInspectionForHookMandatory" );
				}
				return _isInspectionForHookMandatory.Value;
			}
			set
			{
				// The field is set before saving so the getter's HasValue check passes even if the
				// store call fails afterwards.
				_isInspectionForHookMandatory = value;
				Resolver.Resolve<IKeyValueStoreService>().SaveBool( "IsInspectionForHookMandatory", value );
			}
		}
		private bool? _isInspectionForHookMandatory;

		public bool IsInspectionForDropMandatory
		{
			get
			{
				if ( !_isInspectionForDropMandatory.HasValue )
				{
					IsInspectionForDropMandatory = Resolver.Resolve<IKeyValueStoreService>().GetBool( "IsInspectionForDropMandatory" );
				}
				return _isInspectionForDropMandatory.Value;
			}
			set
			{
				_isInspectionForDropMandatory = value;
				Resolver.Resolve<IKeyValueStoreService>().SaveBool( "IsInspectionForDropMandatory", value );
			}
		}
		private bool? _isInspectionForDropMandatory;

		/// <summary>
		/// Clears every inspection table through the SQL service, then puts the workflow back to
		/// NONE so no check appears to be in progress.
		/// </summary>
		public void ResetAllDVSCTables()
		{
			// WorkFlow
			DvirSqlService.ResetAllDVSCTables();

			// Set state to none
			VehicleSafetyCheckState = VehicleSafetyCheckState.NONE;
		}

		/// <summary>
		/// Order matters: the state goes to NONE first, then the current record is removed with its
		/// forms, zones and points, and finally the last-inspection records and every template form
		/// are deleted.
		/// </summary>
		public async Task AbandonInspection()
		{
			// Set state to none
			VehicleSafetyCheckState = VehicleSafetyCheckState.NONE;

			// Remove current inspection form
			await RemoveCurrentInspectionRecord();

			// Delete any template forms with life cycles
			await DeleteOldLifeCyclesAndAllTemplateForms();
		}

		/// <summary>
		/// This awaits nothing. It reads the current inspection record synchronously, so the result
		/// follows from whether a current record exists.
		/// </summary>
		public bool IsInspectionInProgress
		{
			get
			{
				var inspection = GetCurrentInspectionRecord();
				if ( inspection != null )
				{
					return true;
				}
				return false;
			}
		}

		#region InspectionRecord

		/// <summary>
		/// A null record returns false without touching storage; otherwise the SQL service's result
		/// is passed through.
		/// </summary>
		public bool SaveInspectionRecord( InspectionRecord inspection, bool isActivePoints = false )
		{
			if ( inspection == null ) return false;
			bool ok = DvirSqlService.SaveInspectionRecord( inspection );
			return ok;
		}

		public InspectionRecord GetCurrentInspectionRecord()
		{
			var result = DvirSqlService.GetCurrentInspectionRecord();
			return result;
		}

		public ReviewableRecord GetAssetReviewRecord()
		{
			return DvirSqlService.GetAssetReviewRecord();
		}

		public ReviewableRecord GetCompleteAssetReviewRecord()
		{
			return DvirSqlService.GetCompleteAssetReviewRecord();
		}

		public bool IsReviewRecordAvailableForAsset( string assetKey )
		{
			return DvirSqlService.IsReviewRecordAvailableForAsset( assetKey );
		}

		/// <summary>
		/// Attaches the signature media looked up by the record's Id and returns the same instance,
		/// so the argument must not be null.
		/// </summary>
		public InspectionRecord GetInspectionRecordAndSignature( InspectionRecord inspectionRecord )
		{
			inspectionRecord.UserSignature = GetUserSignatureMedia( inspectionRecord.Id );
			return inspectionRecord;
		}

		public async Task<InspectionRecord> GetCurrentInspectionRecordAndForms()
		{
			// the non-async version combined with the balance of the aggregate returned below
			// cause a runtime error which appears to be a call of the non-async one... so this needs
			// to use the non-async version as well.
			InspectionRecord inspectionRecord = DvirSqlService.GetCurrentInspectionRecord();
			// With no current record the forms are not queried and null is returned.
			if ( inspectionRecord == null ) return null;

			var forms = await GetCurrentInspectionForms();
			// GetCurrentInspectionForms always returns a list, possibly empty, so the record's
			// form list is replaced here in every case.
			if ( forms != null )
			{
				inspectionRecord.ListInspectionForms.InspectionForms = forms;
			}
			return inspectionRecord;
		}

		public List<InspectionRecord> GetCompleteInspectionRecords()
		{
			return DvirSqlService.GetCompleteInspectionRecords();
		}

		public InspectionRecord GetSingleCompleteInspectionRecord()
		{
			return DvirSqlService.GetSingleCompleteInspectionRecord();
		}

		/// <summary>
		/// NONE, COMPLETE and any other state fall back to PreTrip.
		/// </summary>
		public static AppEnums.InspectionType GetInspectionType( VehicleSafetyCheckState safetyCheckState )
		{
			switch ( safetyCheckState )
			{
				case VehicleSafetyCheckState.PRETRIP: return AppEnums.InspectionType.PreTrip;
				case VehicleSafetyCheckState.POSTTRIP: return AppEnums.InspectionType.PostTrip;
				case VehicleSafetyCheckState.MIDTRIP_HOOK: return AppEnums.InspectionType.MidTripHook;
				case VehicleSafetyCheckState.MIDTRIP_DROP: return AppEnums.InspectionType.MidTripDrop;
				default: return AppEnums.InspectionType.PreTrip;
			}
		}

		/// <summary>
		/// Reuses the current record when one exists; otherwise builds a new one typed from the
		/// workflow state, stamps the report id only if one is given, and saves it. It then
		/// instantiates every transitioning template form that has no current form for the same
		/// AssetId.
		/// </summary>
		public async Task<InspectionRecord> CreateSafetyCheckInspectionRecord( string inspectionReportId )
		{
			// Get inspection record or save new inspection record
			var inspectionRecord = await GetCurrentInspectionRecordAndForms();
			if ( inspectionRecord == null )
			{
				var builder = new InspectionRecordBuilder( Container );
				inspectionRecord = builder.BuildInspectionRecord( GetInspectionType( VehicleSafetyCheckState ) );
				if ( !string.IsNullOrEmpty( inspectionReportId ) )
				{
					inspectionRecord.InspectionReportID = inspectionReportId;
				}

				SaveInspectionRecord( inspectionRecord );
			}

			// Load Template & Instantiante New State Based Forms
			var templateForms = await GetAllCompleteTemplateInspectionForms( InspectionForm.TransitionFilter );
			var existing = await GetCurrentInspectionForms();
			// Templates are matched to current forms by AssetId. Example: templates for assets A
			// and B with a current form for A leaves only B's template to instantiate, and the
			// returned record lists both A and B.
			var noninstantiatedForms = templateForms.Where( form => !existing.Any( f => f.AssetId == form.AssetId ) );
			// Each selected template is switched to a normal form owned by the record's Id and
			// saved before being added to the list.
			var instantiatedForms = InstantiateTemplateInspectionForms( noninstantiatedForms, inspectionRecord.Id );
			existing.AddRange( instantiatedForms );

			// Add forms to inspection
			inspectionRecord.ListInspectionForms.InspectionForms = existing;

			return inspectionRecord;
		}

		/// <summary>
		/// The user has opted to complete an informal inspection from the safety check summary.
		/// 
		/// This function iterates through all the inspection points on all the forms, sets their defect state
		/// and saves each of them.
		/// </summary>
		/// <returns>The list of forms with points inspected.</returns>
		public async Task<List<InspectionForm>> CompleteInformalInspectionRecord()
		{
			var forms = await GetCurrentInspectionForms();
			// Every point on every current form is set to FIXED and written one by one; the forms
			// and zones themselves are not updated here.
			forms.ForEach( f => f.ListZones.Zones.ForEach( z => z.ListInspectionPoints.InspectionPoints.ForEach( ip =>
			{
				ip.CurrentInspectionPointState = AppEnums.DefectState.FIXED.ToString();
				DatabaseService.Update( ip );
			} ) ) );
			return forms;
		}

		/// <summary>
		/// Returns true only when every step succeeds; a missing record or any exception is logged
		/// together with the serialized record and yields false.
		/// </summary>
		public async Task<bool> CompleteInspection()
		{
			var currentInspectionRecord = await GetCurrentInspectionRecordAndForms();
			try
			{
				if ( currentInspectionRecord == null )
				{
					// Thrown into this method's own catch block so a missing record takes the same
					// logging and false result as other failures.
					throw new Exception( "No Current Inspection Record And Forms" );
				}

				// The record and its forms are finished and saved before the last-inspection
				// records are written, so those records copy the stamped end time and the updated
				// forms.
				FinishCurrentInspectionRecord( currentInspectionRecord );
				await UpdateLastInspectionRecord( currentInspectionRecord );

				switch ( currentInspectionRecord.InspectionRecordType )
				{
					// Pre-trip and hook inspections leave the template forms in place but take
					// them out of transition.
					case AppEnums.InspectionType.PreTrip:
					case AppEnums.InspectionType.MidTripHook:
						VehicleSafetyCheckState = VehicleSafetyCheckState.COMPLETE;
						await HandleTransitionForTemplateInspectionForms( false );
						break;
					// A drop removes the dropped assets: every transitioning template loses its
					// asset life cycle and is deleted with its zones and points.
					case AppEnums.InspectionType.MidTripDrop:
						VehicleSafetyCheckState = VehicleSafetyCheckState.COMPLETE;
						var deleteForms = await GetAllCompleteTemplateInspectionForms( InspectionForm.TransitionFilter );
						foreach ( InspectionForm form in deleteForms )
						{
							await DeleteAssetLifeCycle( form.AssetKey );
							DeleteInspectionFormAndChildren( form );
						}
						break;
					// A post-trip closes the whole cycle, so the state returns to NONE and all
					// life cycles and template forms are deleted.
					case AppEnums.InspectionType.PostTrip:
						VehicleSafetyCheckState = VehicleSafetyCheckState.NONE;
						await DeleteOldLifeCyclesAndAllTemplateForms();
						break;
				}

				// Reached only after the record was finished and the per-type cleanup ran without
				// an exception.
				DvirPollService.SendCompletedInspectionRecords();

				return true;
			}

			catch ( Exception ex )
			{
				Logger.Error( "DVSC: Exception: " + ex.Message );
				// SerializeForLogging catches its own errors, so this log line cannot throw from
				// inside the catch block.
				Logger.Error( "DVSC: SaveCompleteInspectionRecord. Error saving and sending inspection record.\n" + SerializeForLogging( currentInspectionRecord ) );
				return false;
			}
		}

		/// <summary>
		/// Returns a fixed placeholder text when serialization throws, so callers always get a
		/// string.
		/// </summary>
		string SerializeForLogging( InspectionRecord inspRec )
		{
			try
			{
				var ret = Serializer.Serialize( inspRec );
				return ret;
			}
			catch
			{
				return "** Unable to serialize InspectionRecord **";
			}
		}

		/// <summary>
		/// Point statuses are copied only for FAILURE_REPAIR records; driver and device data, the
		/// final asset status from AssetStateService and the UTC end time follow. The record is
		/// then saved and sent, and any exception is logged and returns false.
		/// </summary>
		public async Task<bool> FinishReviewRecord( ReviewableRecord record )
		{
			try
			{
				var result = record.TemporaryAssetStatus;

				if ( record.AssetStatus == AppEnums.AssetState.FAILURE_REPAIR )
				{
					//Sets final review records before sending to Database. Converts the statuses to the correct type, and set the point "old" status as the maintenance set status (if repaired) and checks if some "old issues" points will have to be marked as "not repaired" if there any new defect which can be found on it.
					record = SetCurrentReviewablePointStatus( record );
				}
				record = SetDriverInfoInReviewRecord( record );
				record = AssetStateService.SetReviewableAssetFinalStatus( record );
				record.InspectionEndTime = DateTime.UtcNow;

				DatabaseService.Update( record );

				//Sends the new defects found and/or the set final asset status.
				DvirPollService.SendCompleteReviewRecord( record );

				return true;
			}
			catch ( Exception ex )
			{
				Logger.Error( "DVSC: Message: " + ex.Message );
				Logger.Error( "DVSC: FinishReviewRecord. Error saving and sending review record." + Serializer.Serialize( record ) );
				return false;
			}
		}

		/// <summary>
		/// Returns true if the temporary asset status of the review record requires the record to be sent back.
		/// </summary>
		/// <param name="record"></param>
		/// <returns></returns>
		bool WillSendReviewRecordBack( ReviewableRecord record )
		{
			var temporaryAssetStatus = record.TemporaryAssetStatus;
			var assetStatus = record.AssetStatus;
			// FAILURE_REPAIR and FAILURE give true; every other temporary status gives false.
			if ( temporaryAssetStatus == AppEnums.AssetState.FAILURE_REPAIR || temporaryAssetStatus == AppEnums.AssetState.FAILURE )
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Once the asset has been reviewed, it sets the current point status to the point status field to be sent to the server,
		/// for every reviewable point that has a current point status.
		/// </summary>
		/// <param name="record"></param>
		/// <returns></returns>
		ReviewableRecord SetCurrentReviewablePointStatus( ReviewableRecord record )
		{
			// A null ReviewablePoints list is skipped; points whose CurrentPointStatus is null
			// keep their PointStatus and are not written.
			record.ReviewablePoints?.ForEach( ( point ) =>
			{
				if ( point.CurrentPointStatus != null )
				{
					point.PointStatus = point.CurrentPointStatus;
					DatabaseService.Update( point );
				}
			} );
			return record;
		}

		/// <summary>
		/// Set driver info and device info inside Review Record for sending to server for tracking purposes.
		/// </summary>
		/// <param name="record"></param>
		/// <returns></returns>
		ReviewableRecord SetDriverInfoInReviewRecord( ReviewableRecord record )
		{
			// Missing driver or device ids are stored as empty strings; the record is saved here
			// and saved again at the end of FinishReviewRecord.
			record.DriverKey = DeviceInfo.DriverId ?? string.Empty;
			record.DeviceID = DeviceInfo.DeviceId ?? string.Empty;
			DatabaseService.Update( record );
			return record;
		}

		/// <summary>
		/// Stamps the UTC end time, clears the in-progress flag, marks each form inactive, updates
		/// its asset state for the record's type and saves it, then saves the record itself.
		/// </summary>
		void FinishCurrentInspectionRecord( InspectionRecord inspectionRecord )
		{
			if ( inspectionRecord == null ) return;
			inspectionRecord.InspectionEndTime = DateTime.UtcNow;
			inspectionRecord.IsInspectionInProgress = false;
			inspectionRecord.ListInspectionForms.InspectionForms.ForEach( f =>
			{
				// Reassigning f changes only the lambda's local variable; the form that gets saved
				// is whatever AssetStateService returns, while the record's list keeps its
				// original references.
				f = AssetStateService.SetInspectionFormActiveAssetState( f, false );
				var inspectionType = inspectionRecord.InspectionRecordType;
				f = AssetStateService.UpdateAssetState( inspectionType, f );
				f.InspectionProperties = null; // We do not want to recalculate the status. We already got reset values - so it should remain the same.
				DatabaseService.Update( f );
			} );
			DatabaseService.Update( inspectionRecord );
		}

		/// <summary>
		/// Called by StartPostTripSafetyCheck after the state is set to POSTTRIP, so the local
		/// last-inspection records are loaded; First throws if there are none.
		/// </summary>
		async Task CreatePostTripInspectionRecord()
		{
			// Load LastInspectionRecords and get last InspectionReportID
			var last = await LoadLastInspectionRecords( VehicleSafetyCheckState == VehicleSafetyCheckState.POSTTRIP );
			// The post-trip record reuses the report id of the first local last-inspection record.
			var reportId = last.First().LastInspectionReportID;

			// Instantiate InspectionForms and save
			await CreateSafetyCheckInspectionRecord( reportId );
		}

		/// <summary>
		/// Deletes the current record with its children, passing a null id when there is none, then
		/// takes each given template out of transition so the dropped assets stay as templates.
		/// </summary>
		public async Task RevertMidTripDrop( IEnumerable<InspectionForm> templateForms )
		{
			await DeleteInspectionRecordAndChildren( GetCurrentInspectionRecord()?.Id );
			foreach ( var templateForm in templateForms )
			{
				templateForm.IsInTransition = false;
				DatabaseService.Update( templateForm );
			}
		}

		/// <summary>
		/// Deletes the current record, then removes each hooked asset entirely: its life cycle
		/// first and then its form with zones and points.
		/// </summary>
		public async Task RevertMidTripHook( IEnumerable<InspectionForm> templateForms )
		{
			await DeleteInspectionRecordAndChildren( GetCurrentInspectionRecord()?.Id );
			foreach ( var form in templateForms )
			{
				//deletes the lifecycle corresponding to the current asset
				await DeleteAssetLifeCycle( form.AssetKey );

				//the InspectionForm and it's children (ListZones and inspectionPoints)
				await DeleteInspectionFormAndChildren( form );
			}
		}

		/// <summary>
		/// Does nothing when there is no current record; otherwise only the start time is changed
		/// and saved.
		/// </summary>
		public void SetInspectionStartTime()
		{
			var inspectionRecord = DvirSqlService.GetCurrentInspectionRecord();
			if ( inspectionRecord == null ) return;
			inspectionRecord.InspectionStartTime = DateTime.UtcNow;
			DatabaseService.Update( inspectionRecord );
		}

		/// <summary>
		/// Loads the current record with its forms, resets it through ResetModel, deletes its
		/// signature and saves the reset result.
		/// </summary>
		public async Task<InspectionRecord> ResetCurrentInspectionRecord()
		{
			//Select CurrentinspectionRecord and all related children objects..
			InspectionRecord inspectionRecord = await GetCurrentInspectionRecordAndForms();

			//Reset all the defect points from the selected CurrentInspectionRecord...
			inspectionRecord = ResetModel.ResetInspectionRecordAndForms( inspectionRecord );
			DeleteSignature( inspectionRecord );
			DvirSqlService.UpdateInspectionRecord( inspectionRecord );

			return inspectionRecord;
		}

		/// <summary>
		/// Reset Inspection record to defaults, but restore the odometer readings of the forms.
		/// </summary>
		/// <returns></returns>
		public async Task<InspectionRecord> ResetCurrentInspectionRecordWithoutOdometerUpdate()
		{
			//Select CurrentinspectionRecord and all related children objects..
			InspectionRecord inspectionRecord = await GetCurrentInspectionRecordAndForms();

			//Hold a reference to the odometer readings in the forms 
			var inspectionForms = inspectionRecord.ListInspectionForms.InspectionForms;
			// Odometer readings keyed by AssetKey; empty or "0" readings are not kept, so those
			// forms keep their reset value. Example: forms K1 with "12345" and K2 with "0" restore
			// only K1. With duplicate keys the last form wins.
			var odo = new Dictionary<string, string>();
			if ( inspectionForms.Count != 0 )
			{
				foreach ( InspectionForm iForm in inspectionForms )
				{
					if ( !string.IsNullOrEmpty( iForm.Odometer ) && iForm.Odometer != "0" )
					{
						odo[iForm.AssetKey] = iForm.Odometer;
					}
				}
			}

			//Reset all the defect points from the selected CurrentInspectionRecord...
			inspectionRecord = ResetModel.ResetInspectionRecordAndForms( inspectionRecord );
			DeleteSignature( inspectionRecord );

			//Restore the odometer values
			inspectionForms = inspectionRecord.ListInspectionForms.InspectionForms;
			if ( inspectionForms.Count != 0 )
			{
				foreach ( InspectionForm iForm in inspectionForms )
				{
					// Forms are matched to saved readings by AssetKey after the reset; each
					// restored form is written at once, before the record update below.
					if ( odo.TryGetValue( iForm.AssetKey, out string previous ) )
					{
						iForm.Odometer = previous;
						DatabaseService.Update( iForm );
					}
				}
			}

			//save the reset values.
			DvirSqlService.UpdateInspectionRecord( inspectionRecord );

			return inspectionRecord;
		}

		/// <summary>
		/// Gathers every zone and point first, then deletes from the bottom up: points, zones,
		/// forms and finally the record, so no child is left pointing at a deleted parent.
		/// </summary>
		public async Task RemoveCurrentInspectionRecord()
		{
			var inspectionRecord = await GetCurrentInspectionRecordAndForms();
			if ( inspectionRecord == null ) return;
			var zones = new List<Zone>();
			var points = new List<InspectionPoint>();
			inspectionRecord?.ListInspectionForms?.InspectionForms?.ForEach( f =>
			{
				f.ListZones.Zones.ForEach( z =>
				{
					zones.Add( z );
					z.ListInspectionPoints.InspectionPoints.ForEach( p =>
					{
						points.Add( p );
					} );
				} );
			} );
			points?.ForEach( p => DatabaseService.Delete( p ) );
			zones?.ForEach( z => DatabaseService.Delete( z ) );
			inspectionRecord?.ListInspectionForms?.InspectionForms?.ForEach( f => DatabaseService.Delete( f ) );
			DatabaseService.Delete( inspectionRecord );
		}

		public async Task DeleteInspectionRecordAndChildren( string inspectionRecordId )
		{
			await DvirSqlService.DeleteInspectionRecordAndChildren( inspectionRecordId );
		}

		public void DeleteCompletedInspectionRecordAndChildren()
		{
			DvirSqlService.DeleteCompletedInspectionRecordAndChildren();
		}

		public Task DeleteCompleteReviewRecord()
		{
			return DvirSqlService.DeleteCompleteReviewRecord();
		}

		public Task DeleteCompleteReviewRecordByAssetKey( string assetKey )
		{
			return DvirSqlService.DeleteCompleteReviewRecordByAssetKey( assetKey );
		}

		public Task<InspectionRecord> GetInspectionRecord( string inspectionRecordId )
		{
			return DvirSqlService.GetInspectionRecord( inspectionRecordId );
		}

		/// <summary>
		/// Deletes the whole record and its children by record id; the form id argument plays no
		/// part in the deletion.
		/// </summary>
		public async Task DeleteInspectionRecord( string inspectionRecordID, string inspectionFormId )
		{
			await DeleteInspectionRecordAndChildren( inspectionRecordID );
		}

		/// <summary>
		/// This deletes all lastinspectionrecords from the lastinspectionrecords table and all the template forms.
		/// </summary>
		public async Task DeleteOldLifeCyclesAndAllTemplateForms()
		{
			// Life cycles are deleted before the templates because DeleteAllAssetLifeCycles loads
			// each record's child form to decide whether to delete it.
			await DeleteAllAssetLifeCycles();
			// No filter is passed, so every template form is loaded and deleted, not only those in
			// transition.
			var allTemplateForms = await GetAllCompleteTemplateInspectionForms();
			if ( allTemplateForms != null )
			{
				foreach ( InspectionForm inspectionForm in allTemplateForms )
				{
					DeleteInspectionFormAndChildren( inspectionForm );
				}
			}
		}

		#endregion InspectionRecord

		#region InspectionForm

		/// <summary>
		/// Finds the form that owns the point, then reloads it through GetInspectionForm so zones
		/// and points are filled in.
		/// </summary>
		public async Task<InspectionForm> GetInspectionFormByInspectionPoint( InspectionPoint inspectionPoint )
		{
			if ( inspectionPoint == null ) return null;
			InspectionForm inspectionForm = await DvirSqlService.GetInspectionFormByInspectionPoint( inspectionPoint );
			return await GetInspectionForm( inspectionForm );
		}

		public void SaveInspectionForms( List<InspectionForm> inspections )
		{
			if ( inspections == null ) return;
			DvirSqlService.SaveInspectionForms( inspections );
		}

		/// <summary>
		/// Mutates the given objects in place, turning each template into a normal form owned by
		/// parentId and saving it; the same sequence is returned, so a deferred query is enumerated
		/// again by the caller.
		/// </summary>
		public IEnumerable<InspectionForm> InstantiateTemplateInspectionForms( IEnumerable<InspectionForm> inspectionForms, string parentId )
		{
			foreach ( var inspectionForm in inspectionForms )
			{
				inspectionForm.IsTemplate = false;
				inspectionForm.ParentId = parentId;
				SaveInspectionForm( inspectionForm );
			}
			return inspectionForms;
		}

		public bool SaveInspectionForm( InspectionForm inspection )
		{
			if ( inspection == null ) return false;
			bool ok = DvirSqlService.SaveInspectionForm( inspection );
			return ok;
		}

		/// <summary>
		/// Fetches the current form rows, then reloads each one by asset type and id so that zones
		/// and points are filled in. Forms missing either key are dropped from the result.
		/// </summary>
		public async Task<List<InspectionForm>> GetCurrentInspectionForms()
		{
			var newforms = new List<InspectionForm>();
			var forms = await DvirSqlService.GetCurrentInspectionForms();

			await forms?.ToList().ForEachAsync( async f =>
			{
				if ( f.AssetType != null && f.AssetId != null )
				{
					var ret = await GetCurrentInspectionForm( f.AssetType, f.AssetId );
					newforms.Add( ret );
				}
			} );
			return newforms;
		}

		/// <summary>
		/// Sets IsInTransition on every template form, with no filter, and saves each one; the
		/// forms are returned with zones and points loaded.
		/// </summary>
		public async Task<IEnumerable<InspectionForm>> HandleTransitionForTemplateInspectionForms( bool istransitive )
		{

			var forms = await GetAllCompleteTemplateInspectionForms();
			foreach ( var form in forms )
			{
				form.IsInTransition = istransitive;
				DatabaseService.Update( form );
			}
			return forms;
		}

		/// <summary>
		/// The filter is passed straight to the SQL service; each returned template then gets its
		/// zones and, per zone, its points.
		/// </summary>
		public async Task<List<InspectionForm>> GetAllCompleteTemplateInspectionForms( string filter = null )
		{
			var forms = await DvirSqlService.GetAllTemplateInspectionForms(filter);

			await forms.ForEachAsync( async form =>
			{
				//This gets a list of Zones
				var zones = await GetZones( form.Id );
				form.ListZones.Zones = zones;

				//This gets a list of Points in the asset
				await zones.ForEachAsync( async z =>
				{
					z.ListInspectionPoints.InspectionPoints = await GetZoneInspectionPoints( z );
				} );
			} );

			return forms;
		}

		/// <summary>
		/// Returns null when the asset has no template form; otherwise it comes back fully loaded
		/// with zones and points.
		/// </summary>
		public async Task<InspectionForm> GetCompleteTemplateInspectionForms( string assetKey )
		{
			var templateForm = await GetTemplateInspectionForm( assetKey );

			if ( templateForm != null )
			{
				//This gets a list of Zones
				var zones = await GetZones( templateForm.Id );
				templateForm.ListZones.Zones = zones;

				//This gets a list of Points in the asset
				await zones.ForEachAsync( async z =>
				{
					z.ListInspectionPoints.InspectionPoints = await GetZoneInspectionPoints( z );
				} );
			}

			return templateForm;
		}

		public async Task<InspectionForm> GetTemplateInspectionForm( string assetKey )
		{
			return await DvirSqlService.GetTemplateInspectionForm( assetKey );
		}

		public async Task<List<InspectionForm>> GetAllTemplateInspectionForms( string filter = null )
		{
			return await DvirSqlService.GetAllTemplateInspectionForms( filter );
		}

		/// <summary>
		/// Used by Non-Session Workflow
		/// </summary>
		/// <param name="assetKey"></param>
		/// <returns></returns>
		public async Task DeleteTemplateInspectionFormForAsset( string assetKey )
		{
			var inspectionForm = await GetCompleteTemplateInspectionForms( assetKey );
			if ( inspectionForm != null )
			{
				await DeleteInspectionFormAndChildren( inspectionForm );
			}
		}

		/// <summary>
		/// Re-reads the form from storage rather than trusting the argument, then loads its zones
		/// and each zone's points; a null argument gives null.
		/// </summary>
		public async Task<InspectionForm> GetInspectionForm( InspectionForm inspectionForm )
		{
			if ( inspectionForm == null ) return null;
			InspectionForm form = await DvirSqlService.GetInspectionForm( inspectionForm );

			//This gets a list of Zones
			var zones = await GetZones( form.Id );
			form.ListZones.Zones = zones;

			await zones.ForEachAsync( async z =>
			{
				z.ListInspectionPoints.InspectionPoints = await GetZoneInspectionPoints( z );
			} );

			return form;
		}

		/// <summary>
		/// A form not found by asset id reaches the overload above as null and so gives null.
		/// </summary>
		public async Task<InspectionForm> GetInspectionForm( string assetId )
		{
			InspectionForm form = await DvirSqlService.GetInspectionForm( assetId );
			form = await GetInspectionForm( form );
			return form;
		}

		public InspectionForm FeedFormsWithDefectImages( InspectionForm form )
		{
			return DvirSqlService.FeedFormsWithDefectImages( form );
		}

		public List<InspectionForm> GetInactiveInspectionFormsByFormId( String formId )
		{
			return DvirSqlService.GetInactiveInspectionFormsByFormId( formId );
		}

		/// <summary>
		/// Returns null when either key is empty or no current form is stored. Note that the SQL
		/// call takes assetId before assetType.
		/// </summary>
		public async Task<InspectionForm> GetCurrentInspectionForm( string assetType, string assetId )
		{
			if ( String.IsNullOrEmpty( assetType ) || String.IsNullOrEmpty( assetId ) ) return null;
			InspectionForm form = await DvirSqlService.GetCurrentInspectionForm( assetId, assetType );
			if ( form == null ) return null;

			// Works for the new scenario as well - since the pass is added at the time of the new session and ready to be instantiated with the assetId.
			var zones = await GetZones( form.Id );
			form.ListZones.Zones = zones;

			// Points are loaded per zone and assigned onto the zone objects already stored in the
			// form.
			await zones.ForEachAsync( async z =>
			{
				z.ListInspectionPoints.InspectionPoints = await GetZoneInspectionPoints( z );
			} );

			return form;
		}

		public async Task<bool> DeleteInspectionFormAndChildren( string assetId )
		{
			if ( String.IsNullOrEmpty( assetId ) ) return false;
			var inspectionForm = await GetInspectionForm( assetId );
			return await DvirSqlService.DeleteInspectionFormAndChildren( inspectionForm );
		}

		/// <summary>
		/// ok reflects only the last deletion. Example: three forms deleted with results true,
		/// true, false returns false; an empty list also returns false.
		/// </summary>
		public async Task<bool> DeleteInactiveInspectionFormAndChildren( String FormId )
		{
			if ( String.IsNullOrEmpty( FormId ) ) return false;
			var inspects = GetInactiveInspectionFormsByFormId( FormId );
			if ( inspects == null ) return false;
			var ok = false;
			await inspects.ForEachAsync( async f =>
			{
				var inspectionForm = await GetInspectionForm( f );
				ok = await DvirSqlService.DeleteInspectionFormAndChildren( inspectionForm );
			} );
			return ok;
		}

		public async Task<bool> DeleteInspectionFormAndChildren( InspectionForm inspectionForm )
		{
			if ( inspectionForm == null ) return false;
			return await DvirSqlService.DeleteInspectionFormAndChildren( inspectionForm );
		}

		public Task<InspectionForm> GetInspectionFormByParentId( string inspectionRecordId )
		{
			return DvirSqlService.GetInspectionFormByParentId( inspectionRecordId );
		}

		#endregion InspectionForm

		#region Zone

		public Task<IEnumerable<Zone>> GetZonesAsync( string parentId )
		{
			return DvirSqlService.GetZonesAsync( parentId );
		}

		public Task<Zone> GetZoneAsync( string parentId, string zoneName )
		{
			return DvirSqlService.GetZoneAsync( parentId, zoneName );
		}

		/// <summary>
		/// Materialized as a List so it can be assigned to ListZones.Zones.
		/// </summary>
		public async Task<List<Zone>> GetZones( string parentId )
		{
			var zones = await DvirSqlService.GetZonesAsync( parentId );
			return zones.ToList();
		}

		public async Task<Zone> GetZone( string parentId, string zoneName )
		{
			return await DvirSqlService.GetZoneAsync( parentId, zoneName );
		}

		#endregion Zone

		#region InspectionPoint

		public Task<IEnumerable<InspectionPoint>> GetInspectionPointsAsync( string parentId )
		{
			// For an empty parentId the method returns null instead of a task.
			if ( string.IsNullOrEmpty( parentId ) ) return null;
			return DvirSqlService.GetInspectionPointsAsync( parentId );
		}

		public bool SaveInspectionPoint( InspectionPoint point )
		{
			if ( point == null ) return false;
			bool ok = DvirSqlService.SaveInspectionPoint( point );
			return ok;
		}

		public bool SaveReviewableInspectionPoint( ReviewableInspectionPoint reviewableInspectionPoint )
		{
			if ( reviewableInspectionPoint == null ) return false;
			bool ok = DvirSqlService.SaveReviewableInspectionPoint( reviewableInspectionPoint );
			return ok;
		}

		/// <summary>
		/// A null zone gives null; otherwise the zone's points are queried by its Id and turned
		/// into a List.
		/// </summary>
		public async Task<List<InspectionPoint>> GetZoneInspectionPoints( Zone zone )
		{
			if ( zone == null ) return null;
			return ( await DvirSqlService.GetInspectionPointsAsync( zone.Id ) ).ToList();
		}

		#endregion InspectionPoint

		#region InspectionRecord

		public Models.ImageServerMedia GetUserSignatureMedia( string inspectionRecordId )
		{
			// The record Id is used as the media id; the first match is returned, or null for an
			// empty id or no match.
			return string.IsNullOrEmpty( inspectionRecordId ) ? null : MediaDBService.GetImageServerMediaById( inspectionRecordId ).FirstOrDefault();
		}

		public void DeleteSignature( InspectionRecord inspectionRecord )
		{
			DvirSqlService.DeleteSignature( inspectionRecord );
		}

		public void AddCustomerSignature( byte[] signatureBytes, InspectionRecord inspectionRecord )
		{
			DvirSqlService.AddCustomerSignature( signatureBytes, inspectionRecord );
		}

		#endregion InspectionRecord

		#region DVIR

		#region DVIRPoll

		/// <summary>
		/// Explicit interface member returning the raw form rows from SQL, without the zone and
		/// point loading done by the public GetCurrentInspectionForms.
		/// </summary>
		Task<IEnumerable<InspectionForm>> IDvirSqlService.GetCurrentInspectionForms()
		{
			return DvirSqlService.GetCurrentInspectionForms();
		}

		public void UpdateInspectionRecord( InspectionRecord inspectionRecord )
		{
			DvirSqlService.UpdateInspectionRecord( inspectionRecord );
		}

		/// <summary>
		/// Writes one last-inspection record per form of the finished inspection. It runs while the
		/// workflow state is still the inspection's own type, because the state chooses which
		/// stored records supply the report id.
		/// </summary>
		private async Task UpdateLastInspectionRecord( InspectionRecord current )
		{
			await current.ListInspectionForms.InspectionForms.ForEachAsync( async form =>
			{
				// The filter is 1 for every state except PRETRIP. Example: during POSTTRIP the
				// query becomes " IsLocal == 1", so only local records are searched for the report
				// id.
				List<LastInspectionRecord> records = await LoadLastInspectionRecords( $" IsLocal == {( VehicleSafetyCheckState != VehicleSafetyCheckState.PRETRIP ? 1 : 0 )}" );
				// Times use the sortable "s" format; the report id is copied from a stored record
				// with the same AssetKey, or left null when none matches.
				var record = new LastInspectionRecord
				{
					LastInspectionStartTime = current.InspectionStartTime.ToString("s"),
					LastInspectionEndTime = current.InspectionEndTime.ToString("s"),
					LastReportedTime = "", // this will be set by the server
					LastReportedDriver = DeviceInfo.DriverName,
					LastReportedDriverKey = DeviceInfo.DriverId,
					LastReportedDeviceID = DeviceInfo.DeviceId,
					Organization = DeviceInfo.OrgId,
					LastInspectionType = current.InspectionRecordType.ToString(),
					LastInspectionReportID = records.FirstOrDefault( p => p.InspectionForm.AssetKey == form.AssetKey )?.LastInspectionReportID,
					IsLocal = true
				};

				form = AssetStateService.UpdateAssetState( current.InspectionRecordType, form );
				form = AssetStateService.SetInspectionFormActiveAssetState( form, false );
				record.InspectionForm = form;

				DvirSqlService.SaveLastInspectionRecord( record );
			} );
		}

		#endregion DVIRPoll

		#region Workflow

		//For controlling Access through the App

		private InspectionPoint GetPreviousAssetInspectionPoint( InspectionPoint current )
		{
			// Local records are used for every state except PRETRIP.
			return GetPreviousAssetInspectionPoint( current, VehicleSafetyCheckState != VehicleSafetyCheckState.PRETRIP );
		}

		/// <summary>
		/// A null point returns null without querying storage.
		/// </summary>
		public InspectionPoint GetPreviousAssetInspectionPoint( InspectionPoint current, bool local= false )
		{
			var inspectionPoint = current;
			if ( inspectionPoint != null )
			{
				return DvirSqlService.GetPreviousAssetInspectionPoint( current, local );
			}

			//Can't get asset name it doesn't exist so return null!
			return null;
		}

		#endregion Workflow

		#region LastInspectionRecords

		/// <summary>
		/// Each last-inspection record is deleted only when its child form can be loaded; records
		/// whose form is not found are kept.
		/// </summary>
		public async Task DeleteAllAssetLifeCycles()
		{
			var lastInspectionRecordList = ( await GetAllLastInspectionRecords() ).ToList();
			await lastInspectionRecordList.ForEachAsync( async (record) =>
			{
				record.InspectionForm = await GetInspectionForm(await DvirSqlService.GetInspectionFormByParentId(record.Id));

				if (record?.InspectionForm != null)
				{
					await DvirSqlService.DeleteLastInspectionRecord( record );
				}
			} );
		}

		public async Task DeleteAssetLifeCycle( string assetKey )
		{
			var lastInspectionRecordList = ( await GetAllLastInspectionRecords() ).ToList();
			await lastInspectionRecordList.ForEachAsync( async (record) =>
			{
				record.InspectionForm = await GetInspectionForm(await DvirSqlService.GetInspectionFormByParentId(record.Id));

				// Keys are compared trimmed and lower-cased, so " TRK1 " matches "trk1". With a
				// null assetKey both sides are null for records without a loadable form, and those
				// records are deleted.
				if (record?.InspectionForm?.AssetKey?.Trim().ToLower() == assetKey?.Trim().ToLower())
				{
					await DvirSqlService.DeleteLastInspectionRecord( record );
				}
			} );
		}

		public void SaveReviewInspectionRecord( ReviewableRecord record )
		{
			if ( record == null ) return;
			DvirSqlService.SaveReviewInspectionRecord( record );
		}

		public void SaveLastInspectionRecord( LastInspectionRecord record )
		{
			if ( record == null ) return;
			DvirSqlService.SaveLastInspectionRecord( record );
		}

		public void SaveLastInspectionRecordFromCurrentInspectionType( LastInspectionRecord record, VehicleSafetyCheckState safetyCheckType )
		{
			if ( record == null ) return;
			// MIDTRIP_HOOK forces IsLocal to true; other states keep the record's own value.
			if ( safetyCheckType == VehicleSafetyCheckState.MIDTRIP_HOOK ) record.IsLocal = true;
			SaveLastInspectionRecord( record );
		}

		/// <summary>
		/// Each record's child form is found by using the record's Id as parent id and then fully
		/// loaded. The lambda iterates over a copy of the list, but the record objects are shared,
		/// so the returned list sees the filled forms.
		/// </summary>
		public async Task<List<LastInspectionRecord>> FillLastInspectionRecordsWithChildrenForms( List<LastInspectionRecord> records )
		{
			await records.ToList().ForEachAsync( async record =>
			{
				var nonComplete = await DvirSqlService.GetInspectionFormByParentId( record.Id );
				record.InspectionForm = await GetInspectionForm( nonComplete );
			} );
			return records;
		}

		/// <summary>
		/// The public filter-string variant; the private overload below selects records by the
		/// IsLocal flag instead.
		/// </summary>
		public async Task<List<LastInspectionRecord>> LoadLastInspectionRecords( string filter = null)
		{
			var records = GetLastInspectionRecordForSummary( filter );

			records = await FillLastInspectionRecordsWithChildrenForms( records );
			return records;
		}

		public List<LastInspectionRecord> GetLastInspectionRecordForSummary( string filter )
		{
			return DvirSqlService.GetLastInspectionRecordForSummary(filter);
		}

		private async Task<List<LastInspectionRecord>> LoadLastInspectionRecords( bool isLocal )
		{
			var records = await GetLastInspectionRecords( isLocal );

			records = await FillLastInspectionRecordsWithChildrenForms( records.ToList() );
			return records.ToList();
		}

		/// <summary>
		/// Keeps only last-inspection records whose form's AssetId belongs to a current form.
		/// Example: current forms for A and B with stored records for A and C return only A's
		/// record.
		/// </summary>
		public async Task<List<LastInspectionRecord>> GetOnlyCurrentAssetLastInspectionRecords( bool isLocal = false )
		{
			var currentAssetLastInspectionRecords = new List<LastInspectionRecord>();

			var currentForms = await GetCurrentInspectionForms();
			var currentAssetIds = new List<string>();
			var currentAssetLastReportedTimes = new List<string>();

			foreach ( var form in currentForms )
			{
				if ( form != null )
					currentAssetIds.Add( form.AssetId );
			}

			var filtered = await LoadLastInspectionRecords( isLocal );

			foreach ( var record in filtered )
			{
				var condition = currentAssetIds.Contains( record?.InspectionForm?.AssetId );
				if ( record.InspectionForm != null && condition )
				{
					currentAssetLastInspectionRecords.Add( record );
				}
			}

			return currentAssetLastInspectionRecords;
		}

		/// <summary>
		/// Same selection as the overload above, but the last-inspection records come from a filter
		/// string instead of the IsLocal flag.
		/// </summary>
		public async Task<List<LastInspectionRecord>> GetOnlyCurrentAssetLastInspectionRecordsForSummary( string filter = null)
		{
			var currentAssetLastInspectionRecords = new List<LastInspectionRecord>();

			var currentForms = await GetCurrentInspectionForms();
			var currentAssetIds = new List<string>();
			var currentAssetLastReportedTimes = new List<string>();

			foreach (var form in currentForms)
			{
				if (form != null)
					currentAssetIds.Add(form.AssetId);
			}

			var filtered = await LoadLastInspectionRecords(filter);

			foreach (var record in filtered)
			{
				var condition = currentAssetIds.Contains(record?.InspectionForm?.AssetId);
				if (record.InspectionForm != null && condition)
				{
					currentAssetLastInspectionRecords.Add(record);
				}
			}

			return currentAssetLastInspectionRecords;
		}

		public Task<IEnumerable<LastInspectionRecord>> GetAllLastInspectionRecords()
		{
			return DvirSqlService.GetAllLastInspectionRecords();
		}

		public Task<IEnumerable<LastInspectionRecord>> GetLastInspectionRecords( bool isLocal )
		{
			return DvirSqlService.GetLastInspectionRecords( isLocal );
		}

		public async Task DeleteLastInspectionRecord( LastInspectionRecord lastInspectionRecord )
		{
			await DvirSqlService.DeleteLastInspectionRecord( lastInspectionRecord );
		}

		public InspectionForm GetPreviousAssetFromCurrentAssetId( InspectionPoint currentInspectionPoint )
		{
			return DvirSqlService.GetPreviousAssetFromCurrentAssetId( currentInspectionPoint );
		}

		/// <summary>
		/// Starts from GOOD and takes the point-based previous state when it is anything else.
		/// Otherwise it reports FIXED when the previous asset form exists and its AssetState is
		/// null or not STANDARD; with no previous asset the result stays GOOD.
		/// </summary>
		public AppEnums.DefectState PreviousDefectState( InspectionPoint inspectionPoint )
		{
			// Assume GOOD
			var previousState = AppEnums.DefectState.GOOD;
			var stateOnPoints = PointsPreviousDefectState( inspectionPoint );

			if ( stateOnPoints != AppEnums.DefectState.GOOD )
			{
				previousState = stateOnPoints;
			}
			else
			{
				var previousAsset = GetPreviousAssetFromCurrentAssetId( inspectionPoint );
				if ( previousAsset != null &&
					( previousAsset.AssetState == null ||
					EnumUtil.ToEnum( previousAsset.AssetState, default( AppEnums.AssetState ) ) != AppEnums.AssetState.STANDARD ) )
				{
					previousState = AppEnums.DefectState.FIXED;
				}
			}

			return previousState;
		}

		/// <summary>
		/// Without a current record the result is GOOD. Pre-trip inspections use the point-based
		/// previous state; other types use the previous point's current state unless it is empty or
		/// FIXED.
		/// </summary>
		public AppEnums.DefectState PreviousDefectColumn( InspectionPoint inspectionPoint )
		{
			// Assume GOOD
			var previousColumnDefectState = AppEnums.DefectState.GOOD;
			var inspectionRecord = DvirSqlService.GetCurrentInspectionRecord();

			if ( inspectionRecord != null )
			{
				var previousInspectionPoint = GetPreviousAssetInspectionPoint( inspectionPoint );
				if ( inspectionRecord.InspectionRecordType == AppEnums.InspectionType.PreTrip )
				{
					var state = PointsPreviousDefectState( inspectionPoint );
					if ( state != AppEnums.DefectState.GOOD )
					{
						previousColumnDefectState = state;
					}
				}
				else
				{
					if ( !string.IsNullOrEmpty( previousInspectionPoint?.CurrentInspectionPointState ) &&
						EnumUtil.ToEnum( previousInspectionPoint.CurrentInspectionPointState, AppEnums.DefectState.GOOD ) != AppEnums.DefectState.FIXED )
					{
						previousColumnDefectState = EnumUtil.ToEnum( previousInspectionPoint.CurrentInspectionPointState,
							AppEnums.DefectState.GOOD );
					}
				}
			}

			return previousColumnDefectState;
		}

		/// <summary>
		/// A previous point whose current state is not FIXED gives that state directly. If it is
		/// FIXED, the state before the repair is returned when it is set, not FIXED, and a repair
		/// action is present; every other case stays GOOD. Example: FIXED now, CRITICAL before,
		/// repair recorded gives CRITICAL.
		/// </summary>
		public AppEnums.DefectState PointsPreviousDefectState( InspectionPoint inspectionPoint )
		{
			// Assume GOOD
			var previousState = AppEnums.DefectState.GOOD;

			var previousInspectionPoint = GetPreviousAssetInspectionPoint( inspectionPoint );

			//Check the point has a valid state
			if ( !string.IsNullOrEmpty( previousInspectionPoint?.CurrentInspectionPointState ) )
			{
				var currentState = EnumUtil.ToEnum( previousInspectionPoint.CurrentInspectionPointState, AppEnums.DefectState.GOOD );
				if ( currentState != AppEnums.DefectState.FIXED )
				{
					previousState = currentState;
				}
				else
				{
					if ( !string.IsNullOrEmpty( previousInspectionPoint?.PreviousInspectionPointState ) )
					{
						var previousAsset = GetPreviousAssetFromCurrentAssetId( inspectionPoint );
						var previousIpState = EnumUtil.ToEnum( previousInspectionPoint.PreviousInspectionPointState,
							AppEnums.DefectState.GOOD );
						string repairAction = previousInspectionPoint.MechanicRepairAction.ToString();
						if ( previousIpState != AppEnums.DefectState.FIXED && !string.IsNullOrEmpty( repairAction ) )
						{
							previousState = previousIpState;
						}
					}
				}
			}

			return previousState;
		}

		/// <summary>
		/// FAILURE_REPAIR reviews compare against PreviousPointStatus, other reviews against
		/// PointStatus; GetAssetReviewRecord must return a record.
		/// </summary>
		public AppEnums.DefectState ReviewPointPreviousDefectState( ReviewableInspectionPoint reviewableInspectionPoint )
		{
			var review = GetAssetReviewRecord();
			if ( review.AssetStatus == AppEnums.AssetState.FAILURE_REPAIR )
			{
				return EnumUtil.ToEnum( reviewableInspectionPoint.PreviousPointStatus, AppEnums.DefectState.GOOD );
			}
			return EnumUtil.ToEnum( reviewableInspectionPoint.PointStatus, AppEnums.DefectState.GOOD );
		}

		/// <summary>
		/// True only when the previous point is now FIXED and its earlier state is set and not
		/// FIXED, meaning a defect was repaired since.
		/// </summary>
		public bool InspectionPointIsFixed( InspectionPoint inspectionPoint )
		{
			bool result = false;
			var previousInspectionPoint = GetPreviousAssetInspectionPoint( inspectionPoint );

			if ( !string.IsNullOrEmpty( previousInspectionPoint?.CurrentInspectionPointState ) &&
				EnumUtil.ToEnum( previousInspectionPoint.CurrentInspectionPointState, AppEnums.DefectState.GOOD ) == AppEnums.DefectState.FIXED )
			{
				if ( !string.IsNullOrEmpty( previousInspectionPoint?.PreviousInspectionPointState ) )
				{
					var previousIpState = EnumUtil.ToEnum( previousInspectionPoint.PreviousInspectionPointState,
						AppEnums.DefectState.GOOD );
					string repairAction = previousInspectionPoint.MechanicRepairAction.ToString();
					if ( previousIpState != AppEnums.DefectState.FIXED )
					{
						result = true;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// True when the point is FIXED and its previous state is not. Example: for a review whose
		/// status is not FAILURE_REPAIR the previous state is read from PointStatus too, so a FIXED
		/// point gives false.
		/// </summary>
		public bool IsReviewPointFixed( ReviewableInspectionPoint reviewableInspectionPoint )
		{
			bool result = false;

			if ( EnumUtil.ToEnum( reviewableInspectionPoint.PointStatus, AppEnums.DefectState.GOOD ) == AppEnums.DefectState.FIXED )
			{
				if ( ReviewPointPreviousDefectState( reviewableInspectionPoint ) != AppEnums.DefectState.FIXED )
				{
					result = true;
				}
			}

			return result;
		}

		/// <summary>
		/// Returns true if the previous defect state of the inspection point was critical.
		/// </summary>
		/// <param name="inspectionPoint"></param>
		/// <returns></returns>
		public bool WasInspectionPointCritical( InspectionPoint inspectionPoint )
		{
			bool result = false;
			// Uses the same previous-point resolution as PointsPreviousDefectState, so a repaired
			// critical point still counts as critical here.
			if ( PointsPreviousDefectState( inspectionPoint ) == AppEnums.DefectState.CRITICAL )
			{
				result = true;
			}

			return result;
		}

		public bool WasReviewPointCritical( ReviewableInspectionPoint reviewableInspectionPoint )
		{
			return ReviewPointPreviousDefectState( reviewableInspectionPoint ) == AppEnums.DefectState.CRITICAL;
		}

		/// <summary>
		/// True when any point on the complete review record was critical and is now fixed. Each
		/// point check reads the asset review record again through ReviewPointPreviousDefectState.
		/// </summary>
		public bool HasAnyPointFixed()
		{
			bool result = false;
			var review = GetCompleteAssetReviewRecord();

			if ( review?.ReviewablePoints != null )
			{
				result = review.ReviewablePoints.Any( point => WasReviewPointCritical( point ) && IsReviewPointFixed( point ) );
			}

			return result;
		}

		public InspectionPoint PreviousInspectionPoint( InspectionPoint inspectionPoint )
		{
			return GetPreviousAssetInspectionPoint( inspectionPoint );
		}

		/// <summary>
		/// This dumps the database for diagnostic purposes. We should not be calling this in production code.
		/// </summary>
		private void DumpTable<T>( StringBuilder sb ) where T : class, new()
		{
			// Table names are "DVSC_" plus the type name, such as DVSC_Zone; each row is
			// serialized on its own line under that name.
			string tableName = "DVSC_" + typeof( T ).Name;
			sb.AppendLine( tableName );
			var records = DatabaseService.Query<T>( "select * from " + tableName );
			foreach ( var record in records )
			{
				sb.AppendLine( Serializer.Serialize( record ) );
			}
		}

		/// <summary>
		/// Dumps six tables in a fixed order, from last-inspection records down to reviewable
		/// points.
		/// </summary>
		public string DBDump()
		{
			StringBuilder sb = new StringBuilder();

			DumpTable<LastInspectionRecord>( sb );
			DumpTable<InspectionRecord>( sb );
			DumpTable<InspectionForm>( sb );
			DumpTable<Zone>( sb );
			DumpTable<InspectionPoint>( sb );
			DumpTable<ReviewableInspectionPoint>( sb );

			return sb.ToString();
		}

		#endregion LastInspectionRecords

		#endregion DVIR

		#region WorkFlow

		public VehicleSafetyCheckState VehicleSafetyCheckState
		{
			get
			{
				// Read once from the key-value store and converted with NONE as the fallback;
				// assigning through the setter caches the value and persists it, so every state
				// change survives a restart.
				if ( !_vehicleSafetyCheckState.HasValue )
				{
					VehicleSafetyCheckState = EnumUtil.ToEnum( Resolver.Resolve<IKeyValueStoreService>().GetString( "VehicleSafetyCheckState" ), VehicleSafetyCheckState.NONE );
				}
				return _vehicleSafetyCheckState.Value;
			}
			set
			{
				_vehicleSafetyCheckState = value;
				Resolver.Resolve<IKeyValueStoreService>().SaveString( "VehicleSafetyCheckState", value.ToString() );
			}
		}
		private VehicleSafetyCheckState? _vehicleSafetyCheckState;

		/// <summary>
		/// Set only by InitializeSafetyCheck; HandleAssetFailure compares incoming asset ids
		/// against this value and the trailer id.
		/// </summary>
		public string DefaultTruckAssetId { get; private set; }

		public string DefaultTrailerAssetId { get; private set; }

		public bool IsDefaultTruckAssetNotSafe { get; set; }

		public bool IsDefaultTrailerAssetNotSafe { get; set; }

		public bool IsDefaultTruckAssetIgnored { get; set; }

		public bool IsDefaultTrailerAssetIgnored { get; set; }

		public bool ChangeVehicleAsset => Config.DvscChangeVehicle;

		/// <summary>
		/// Both callbacks are replaced by InitializeSafetyCheck; the cancel callback is invoked
		/// from HandleAssetFailure when a truck problem ends the check.
		/// </summary>
		public Action SafetyCheckCompleted { get; private set; }

		public Action SafetyCheckCanceled { get; private set; }

		public bool GetCanChangeVehicleAsset()
		{
			// Changing vehicle is allowed when no check is running, or during pre-trip before any
			// template form exists.
			return VehicleSafetyCheckState == VehicleSafetyCheckState.NONE || ( VehicleSafetyCheckState == VehicleSafetyCheckState.PRETRIP && !HasAnyAssetSelected() );
		}

		private bool HasAnyAssetSelected()
		{
			bool status = false;
			// Runs the async query on the thread pool and blocks the caller until it finishes; any
			// template form, with no filter, counts as a selected asset.
			Task.Run( async () =>
			{
				var forms = await GetAllTemplateInspectionForms();
				status = forms.Any();
			} ).Wait();
			return status;
		}

		/// <summary>
		/// Only the default truck or trailer changes flags; any other asset just continues with
		/// proceed. Example: an unsafe truck in 2020 mode cancels the check, shows the unsafe alert
		/// and runs exit instead of proceed.
		/// </summary>
		public void HandleAssetFailure( string asset, bool isUnsafe, Action proceed = null, Action exit = null )
		{
			var next = proceed;

			if ( asset == DefaultTruckAssetId )
			{
				IsDefaultTruckAssetNotSafe = isUnsafe;
				// This sets the truck flag.
				IsDefaultTruckAssetIgnored = !isUnsafe; // we only want to set it to ignored if they didn't choose a new truck
				if ( NeedToExitDvscOnUnsafeAsset( isUnsafe, out string exitReason ) )
				{
					SafetyCheckCanceled?.Invoke();
					next = exit;
					// The alert is shown only for an unsafe truck; an ignored truck exits without
					// a dialog.
					if ( isUnsafe )
					{
						var dlg = new AlertDialog();
						dlg.Title = "Common_UnsafeAssetTitle";
						dlg.Message = exitReason;
						dlg.MessageData = asset;
						dlg.Show();
					}
				}
			}

			else if ( asset == DefaultTrailerAssetId )
			{
				IsDefaultTrailerAssetNotSafe = isUnsafe;
				IsDefaultTrailerAssetIgnored = !isUnsafe;
			}

			// Exactly one of proceed or exit runs, if it is not null.
			next?.Invoke();
		}

		public bool NeedToExitDvscOnUnsafeAsset( bool isUnsafe, out string reason )
		{
			bool exit = false;
			// 2020 mode is checked first, so it forces an exit even when changing vehicles is
			// allowed. Example: not in 2020 mode, changes disallowed and isUnsafe false gives
			// "Common_ChangeTrucksNotAllowed" and true; changes allowed gives null and false.
			if ( Config.Is2020Mode )
			{
				reason = isUnsafe ? "Common_ChangeUnsafeTruckAsset" : "Common_SelectAnotherTruck";
				exit = true;
			}
			else if ( !Config.DvscChangeVehicle )
			{
				reason = isUnsafe ? "Common_UnsafeTruckAsset" : "Common_ChangeTrucksNotAllowed";
				exit = true;
			}
			else
			{
				reason = null;
			}
			return exit;
		}

		/// <summary>
		/// Clears every per-check flag and callback so values from an earlier check do not carry
		/// over.
		/// </summary>
		private void InitializeSafetyCheck( string truck = null, string trailer = null, Action complete = null, Action cancel = null )
		{
			DefaultTruckAssetId = truck;
			DefaultTrailerAssetId = trailer;
			IsDefaultTruckAssetNotSafe = false;
			IsDefaultTrailerAssetNotSafe = false;
			IsDefaultTruckAssetIgnored = false;
			IsDefaultTrailerAssetIgnored = false;
			SafetyCheckCompleted = complete;
			SafetyCheckCanceled = cancel;
		}

		public async Task StartPreTripSafetyCheck( string truck = null, string trailer = null, Action complete = null, Action cancel = null )
		{
			InitializeSafetyCheck( truck, trailer, complete, cancel );
			// The state is stored before navigating so the asset selection view sees PRETRIP.
			VehicleSafetyCheckState = VehicleSafetyCheckState.PRETRIP;
			await DvscUiService.NavigateToAssetSelectionView();
		}

		public async Task StartPostTripSafetyCheck( Action complete = null, Action cancel = null )
		{
			InitializeSafetyCheck( null, null, complete, cancel ); // ignored for post trip

			// POSTTRIP must be set before creating the record, because the record type and the
			// last-inspection query both read the state.
			VehicleSafetyCheckState = VehicleSafetyCheckState.POSTTRIP;

			// if we have a current record we are in a workflow - so don't recreate the same records
			if ( GetCurrentInspectionRecord() == null )
			{
				// Handle Transitions for any "template" inspection forms
				await HandleTransitionForTemplateInspectionForms( true );

				// Load the lastinspectionrecords from previous safety check to determine what asset type they complete
				await CreatePostTripInspectionRecord();
			}

			await DvscUiService.NavigateToAssetLifeCycleView();
		}

		public async Task StartMidTripHookSafetyCheck()
		{
			// Unlike pre-trip and post-trip, the mid-trip starts do not call
			// InitializeSafetyCheck, so flags and callbacks from the earlier check stay as they
			// were.
			VehicleSafetyCheckState = VehicleSafetyCheckState.MIDTRIP_HOOK;
			await DvscUiService.NavigateToAssetSelectionView();
		}

		public async Task StartMidTripDropSafetyCheck()
		{
			VehicleSafetyCheckState = VehicleSafetyCheckState.MIDTRIP_DROP;
			await DvscUiService.NavigateToAssetSelectionView();
		}

		public async void RevertIncompleteMidTripSafetycheck()
		{
			// Only the two mid-trip states trigger a revert, each without a confirmation dialog;
			// any other state does nothing.
			if ( VehicleSafetyCheckState == VehicleSafetyCheckState.MIDTRIP_DROP )
			{
				await RevertMidTripDrop( confirm: false );
				return;
			}

			if ( VehicleSafetyCheckState == VehicleSafetyCheckState.MIDTRIP_HOOK )
			{
				await RevertMidTripHook( confirm: false );
			}
		}

		/// <summary>
		/// Loads the transitioning templates; when there are none the state goes straight to
		/// COMPLETE. Otherwise the revert runs, after a Yes/No dialog if confirm is set, and
		/// COMPLETE plus done follow it; declining the dialog leaves everything unchanged.
		/// </summary>
		private async Task RevertToPreTripCompleted( Func<IEnumerable<InspectionForm>, Task> revert, bool confirm = false, string title = null, Action done = null )
		{
			Action preTripCompleted = () =>
			{
				VehicleSafetyCheckState = VehicleSafetyCheckState.COMPLETE;
				done?.Invoke();
			};

			var forms = await GetAllCompleteTemplateInspectionForms( InspectionForm.TransitionFilter );

			if ( forms != null && forms.Any() )
			{
				// f is a plain Action, so invoking it does not wait for the revert; the state
				// change and done run once the revert's task finishes.
				Action f = async () =>
				{
					await revert( forms );
					preTripCompleted();
				};

				if ( confirm )
				{
					var dlg = new YesNoDialog();
					dlg.Title = title;
					dlg.Message = "Common_ConfirCancelVehicleSafetyCheck";
					dlg.OnOk = f;
					dlg.Show();
				}
				else
				{
					f();
				}
			}
			else
			{
				preTripCompleted();
			}
		}

		public async Task RevertMidTripHook( bool confirm = false, Action done = null )
		{
			// The method group resolves to the overload taking the template forms, which matches
			// the Func<IEnumerable<InspectionForm>, Task> parameter.
			await RevertToPreTripCompleted( RevertMidTripHook, confirm, "Common_MidTripHook", done );
		}

		public async Task RevertMidTripDrop( bool confirm = false, Action done = null )
		{
			// Same pattern as the hook revert, using the drop overload that keeps the templates
			// and only takes them out of transition.
			await RevertToPreTripCompleted( RevertMidTripDrop, confirm, "Common_MidTripDrop", done );
		}

		#endregion WorkFlow
	}
}
