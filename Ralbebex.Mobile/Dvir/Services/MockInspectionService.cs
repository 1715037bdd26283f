/*
 * Implements IInspectionService without storage or side effects: each method ignores its arguments
 * and answers with a fixed value, such as false, null, an empty collection, a new InspectionRecord
 * or DefectState.OK. Void and Task-returning commands do nothing. The only state is the settable
 * auto-properties, which keep whatever a caller assigns and which no method reads. Because no call
 * changes what any other call returns, callers may invoke the methods in any order and get the
 * same answers each time.
 */
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.Dvir.Model.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralbebex.Mobile.Core.Models;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Dvir.Model.Enums;

namespace Ralbebex.Mobile.Dvir.Services
{
    /// <summary>
    /// A caller wired to this class sees an empty service: no records, forms, zones or review
    /// records exist, no point has ever been fixed or critical, and nothing saves or deletes.
    /// </summary>
    public class MockInspectionService : IInspectionService
    {
        /// <summary>
        /// The hook and drop flags only store what a caller sets. Nothing in this class reads them.
        /// </summary>
        public bool IsInspectionForHookMandatory { get; set; }
        /// <summary>
        /// Starts false, like the hook flag, and keeps the last assigned value.
        /// </summary>
        public bool IsInspectionForDropMandatory { get; set; }
        /// <summary>
        /// Always false, so callers never see an inspection as in progress.
        /// </summary>
        public bool IsInspectionInProgress { get { return false; } }
        /// <summary>
        /// Task.CompletedTask is already finished, so awaiting it resumes at once.
        /// </summary>
        public Task AbandonInspection()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The bytes are discarded and the given record is not modified.
        /// </summary>
        public void AddCustomerSignature(byte[] signatureBytes, InspectionRecord inspectionRecord)
        {
        }

        public async Task<bool> CompleteInspection()
        {
            // Awaiting TaskUtil.CompletedTaskReturnFalse reports that the inspection was not
            // completed.
            return await TaskUtil.CompletedTaskReturnFalse;
        }

        /// <summary>
        /// Answers false through the same shared completed task as CompleteInspection, so a caller
        /// that checks the result treats the review as not finished.
        /// </summary>
        public async Task<bool> FinishReviewRecord(ReviewableRecord record)
        {
            return await TaskUtil.CompletedTaskReturnFalse;


        }

        /// <summary>
        /// StartNew runs the lambda as a new task, so the null reaches the awaiting caller
        /// asynchronously rather than at once.
        /// </summary>
        public async Task<InspectionRecord> CreateSafetyCheckInspectionRecord(string inspectionReportId)
        {
            return await Task.Factory.StartNew<InspectionRecord>(() => {
                return null;

            });
        }

        /// <summary>
        /// An empty dump, because this class keeps no data.
        /// </summary>
        public string DBDump()
        {
            return "";
        }

        /// <summary>
        /// Each call builds a fresh empty list, so a caller that adds to it does not affect later
        /// results.
        /// </summary>
        public Task<IEnumerable<LastInspectionRecord>> GetAllLastInspectionRecords()
        {
            return Task.Factory.StartNew<IEnumerable<LastInspectionRecord>>(() =>
            {
                return new List<LastInspectionRecord>();
            });
        }
        /// <summary>
        /// False reports that no form was deleted, whatever formId is passed.
        /// </summary>
        public async Task<bool> DeleteInactiveInspectionFormAndChildren(string formId)
        {
            return await TaskUtil.CompletedTaskReturnFalse;
        }

        /// <summary>
        /// No asset life cycles are held, so the delete finishes immediately.
        /// </summary>
        public async Task DeleteAllAssetLifeCycles()
        {
            await Task.CompletedTask;
        }

        public async Task DeleteAssetLifeCycle(string assetKey)
        {
            await Task.CompletedTask;
        }

        /// <summary>
        /// No completed records are held, so there is nothing to remove.
        /// </summary>
        public void DeleteCompletedInspectionRecordAndChildren()
        {
        }

        public async Task DeleteCompleteReviewRecord()
        {
            await Task.CompletedTask;
        }

        public async Task DeleteCompleteReviewRecordByAssetKey(string assetKey)
        {
            await Task.CompletedTask;
        }

        /// <summary>
        /// This overload and the one below answer false whether they get a form or an asset id.
        /// </summary>
        public async Task<bool> DeleteInspectionFormAndChildren(InspectionForm inspectionForm)
        {
            return await TaskUtil.CompletedTaskReturnFalse;
        }

        public async Task<bool> DeleteInspectionFormAndChildren(string assetId)
        {
            return await TaskUtil.CompletedTaskReturnFalse;
        }

        public async Task DeleteInspectionRecord(string inspectionRecordID, string inspectionFormId)
        {
            await Task.CompletedTask;
        }

        public async Task DeleteOldLifeCyclesAndAllTemplateForms()
        {
            await Task.CompletedTask;
        }

        public async Task DeleteInspectionRecordAndChildren(string inspectionRecordId)
        {
            await Task.CompletedTask;
        }

        public void DeleteSignature(InspectionRecord inspectionRecord)
        {
        
        }

        /// <summary>
        /// A new empty list per call, so callers never see records.
        /// </summary>
        public List<InspectionRecord> GetCompleteInspectionRecords()
        {
            return new List<InspectionRecord>();
        }

        /// <summary>
        /// Unlike most getters here, this returns a new InspectionRecord instead of null, so
        /// callers can read its members without a null check; its values are whatever the
        /// parameterless constructor sets.
        /// </summary>
        public InspectionRecord GetSingleCompleteInspectionRecord()
        {
            return new InspectionRecord();
        }

        /// <summary>
        /// The task produces null for any asset type and id, so callers must handle a missing
        /// current form.
        /// </summary>
        public Task<InspectionForm> GetCurrentInspectionForm(string assetType, string assetId)
        {
            return Task.Factory.StartNew<InspectionForm>(() =>
            {
                return null;
            });
        }

        public Task<List<InspectionForm>> GetCurrentInspectionForms()
        {
            return Task.Factory.StartNew<List<InspectionForm>>(() =>
            {
                return new List<InspectionForm>();
            });
        }

        /// <summary>
        /// The filter is ignored and the awaited result is null rather than an empty list, so a
        /// caller that enumerates it must check for null first.
        /// </summary>
        public async Task<List<InspectionForm>> GetAllCompleteTemplateInspectionForms(string filter = null)
        {
            return await Task.Factory.StartNew<List<InspectionForm>>(() => {
                return null;
            });
        }

        public Task<InspectionForm> GetCompleteTemplateInspectionForms(string assetKey)
        {
            return new Task<InspectionForm>(() => {
                return null;
            });
        }

        /// <summary>
        /// Same as the complete-template variant: filter ignored, null result.
        /// </summary>
        public async Task<List<InspectionForm>> GetAllTemplateInspectionForms(string filter = null)
        {
            return await Task.Factory.StartNew<List<InspectionForm>>(() => {
                return null;
            });
        }

        public async Task DeleteTemplateInspectionFormForAsset(string assetKey)
        {
            await Task.CompletedTask;
        }

        /// <summary>
        /// Returns null instead of the form passed in, so a caller that assigns the result back to
        /// its form ends up holding null.
        /// </summary>
        public InspectionForm FeedFormsWithDefectImages(InspectionForm form)
        {
            return null;
        }

        /// <summary>
        /// No inspection is ever current, which fits IsInspectionInProgress staying false.
        /// </summary>
        public InspectionRecord GetCurrentInspectionRecord()
        {
            return null;
        }

        public Task<InspectionRecord> GetCurrentInspectionRecordAndForms()
        {
            return Task.Factory.StartNew<InspectionRecord>(()=>
            {
                return null;
            });
        }

        public Task<InspectionForm> GetInspectionFormByInspectionPoint(InspectionPoint inspectionPoint)
        {
            return new Task<InspectionForm>(() => {
                return null;
            });
        }

        /// <summary>
        /// Null comes back even when a record is passed in; nothing is filled in.
        /// </summary>
        public InspectionRecord GetInspectionRecordAndSignature(InspectionRecord inspectionRecord)
        {
            return null;
        }

        /// <summary>
        /// isLocal is not read; the result is empty either way.
        /// </summary>
        public Task<List<LastInspectionRecord>> GetOnlyCurrentAssetLastInspectionRecords(bool isLocal = false)
        {
            return Task.Factory.StartNew<List<LastInspectionRecord>>(() =>
            {
                return new List<LastInspectionRecord>();
            });
        }

        public Task<List<LastInspectionRecord>> GetOnlyCurrentAssetLastInspectionRecordsForSummary(string filter = null)
        {
            return new Task<List<LastInspectionRecord>>(() =>
            {
                return new List<LastInspectionRecord>();
            });
        }

        /// <summary>
        /// The filter is not read; callers always get an empty list.
        /// </summary>
        public Task<List<LastInspectionRecord>> LoadLastInspectionRecords(string filter = null)
        {
            return Task.Factory.StartNew<List<LastInspectionRecord>>(()=>
            {
                return new List<LastInspectionRecord>();
            });
        }

        public Task<List<LastInspectionRecord>> FillLastInspectionRecordsWithChildrenForms(List<LastInspectionRecord> records)
        {
            return new Task<List<LastInspectionRecord>>(() => {
                return new List<LastInspectionRecord>();
            });
        }

        /// <summary>
        /// No signature media exists for any record id.
        /// </summary>
        public ImageServerMedia GetUserSignatureMedia(string inspectionRecordId)
        {
            return null;
        }

        public Task<Zone> GetZone(string parentId, string zoneName)
        {
            // Task.FromResult returns a task that has already completed with null, so no
            // scheduling happens, unlike the StartNew methods.
            return Task.FromResult<Zone>(null);
        }

        public Task<List<InspectionPoint>> GetZoneInspectionPoints(Zone zone)
        {
            return new Task<List<InspectionPoint>>(()=>
            {
                return new List<InspectionPoint>();
            });
        }

        /// <summary>
        /// An empty zone list, so a caller looping over zones does no work.
        /// </summary>
        public Task<List<Zone>> GetZones(string parentId)
        {
            return Task.Factory.StartNew<List<Zone>>(() =>
            {
                return new List<Zone>();
            });
        }

        /// <summary>
        /// Each previous-state query answers OK for any point, including null, since the argument
        /// is never read.
        /// </summary>
        public ModelEnums.DefectState PreviousDefectState(InspectionPoint inspectionPoint)
        {
            return ModelEnums.DefectState.OK;
        }

        public ModelEnums.DefectState ReviewPointPreviousDefectState(ReviewableInspectionPoint reviewableInspectionPoint)
        {
            return ModelEnums.DefectState.OK;
        }

        /// <summary>
        /// Also answers DefectState.OK for any point, like the two methods above.
        /// </summary>
        public ModelEnums.DefectState PreviousDefectColumn(InspectionPoint inspectionPoint)
        {
            return ModelEnums.DefectState.OK;
        }

        /// <summary>
        /// The fixed and critical checks always answer false, so no point counts as fixed or
        /// critical.
        /// </summary>
        public bool InspectionPointIsFixed(InspectionPoint inspectionPoint)
        {
            return false;
        }

        public bool IsReviewPointFixed(ReviewableInspectionPoint reviewableInspectionPoint)
        {
            return false;
        }

        public bool WasInspectionPointCritical(InspectionPoint inspectionPoint)
        {
            return false;
        }

        public bool WasReviewPointCritical(ReviewableInspectionPoint reviewableInspectionPoint)
        {
            return false;
        }

        /// <summary>
        /// False fits the per-point checks above, which never report a fixed point.
        /// </summary>
        public bool HasAnyPointFixed()
        {
            return false;
        }

        /// <summary>
        /// No earlier inspection exists, so there is never a previous point.
        /// </summary>
        public InspectionPoint PreviousInspectionPoint(InspectionPoint inspectionPoint)
        {
            return null;
        }

        /// <summary>
        /// No tables are held, so the reset has nothing to clear.
        /// </summary>
        public void ResetAllDVSCTables()
        {
        }

        /// <summary>
        /// Completing an informal record yields an empty form list from a scheduled task.
        /// </summary>
        public async Task<List<InspectionForm>> CompleteInformalInspectionRecord()
        {
            return await Task.Factory.StartNew<List<InspectionForm>>(() => {
                return new List<InspectionForm>();
            });
        }

        public async Task RemoveCurrentInspectionRecord()
        {
            await Task.CompletedTask;
        }

        public Task<InspectionRecord> ResetCurrentInspectionRecordWithoutOdometerUpdate()
        {
            return new Task<InspectionRecord>(()=>
            {
                return null;
            });
        }

        /// <summary>
        /// The reset produces null instead of a fresh current record.
        /// </summary>
        public Task<InspectionRecord> ResetCurrentInspectionRecord()
        {
            return Task.Factory.StartNew<InspectionRecord>(() =>
            {
                return null;
            });
        }

        /// <summary>
        /// The record is discarded; later last-record queries still return empty lists.
        /// </summary>
        public void SaveLastInspectionRecord(LastInspectionRecord record)
        {
        }

        /// <summary>
        /// Neither the record nor safetyCheckType is read or stored.
        /// </summary>
        public void SaveLastInspectionRecordFromCurrentInspectionType(LastInspectionRecord record, VehicleSafetyCheckState safetyCheckType)
        {
        }

        /// <summary>
        /// False tells the caller that nothing was saved.
        /// </summary>
        public bool SaveInspectionRecord(InspectionRecord inspection, bool isActivePoints = false)
        {
            return false;
        }

        public void SaveReviewInspectionRecord(ReviewableRecord record)
        {
        }

        /// <summary>
        /// Null here matches IsReviewRecordAvailableForAsset answering false for every asset.
        /// </summary>
        public ReviewableRecord GetAssetReviewRecord()
        {
            return null;
        }

        /// <summary>
        /// No completed review record is held either.
        /// </summary>
        public ReviewableRecord GetCompleteAssetReviewRecord()
        {
            return null;
        }

        public bool IsReviewRecordAvailableForAsset(string assetKey)
        {
            return false;
        }

        /// <summary>
        /// The properties are discarded, so the mandatory flags keep their own values.
        /// </summary>
        public void SetConfigValues(InspectionProperties inspectionProps)
        {
        }

        public void SetInspectionStartTime()
        {
        }

        /// <summary>
        /// The forms are not stored; GetCurrentInspectionForms still returns an empty list
        /// afterward.
        /// </summary>
        public void SaveInspectionForms(List<InspectionForm> inspections)
        {
        }

        /// <summary>
        /// Null rather than an empty sequence, so enumerating the result needs a null check.
        /// </summary>
        public IEnumerable<InspectionForm> InstantiateTemplateInspectionForms(IEnumerable<InspectionForm> inspectionForms, string parentId)
        {
            return null;
        }

        public async Task<IEnumerable<InspectionForm>> HandleTransitionForTemplateInspectionForms(bool istransitive)
        {
            // The List built inside StartNew is handed back as the IEnumerable result, and
            // istransitive is not read.
            return await Task.Factory.StartNew<List<InspectionForm>>(() => {
                return new List<InspectionForm>();

            });
        }

        /// <summary>
        /// Auto-properties with only a getter are never assigned here, so they stay null.
        /// </summary>
        public VehicleSafetyCheckState VehicleSafetyCheckState { get; set; }
        public string DefaultTruckAssetId { get; }
        public string DefaultTrailerAssetId { get; }
        /// <summary>
        /// These four flags start false and keep the last assigned value; no method here reads
        /// them.
        /// </summary>
        public bool IsDefaultTruckAssetNotSafe { get; set; }
        public bool IsDefaultTrailerAssetNotSafe { get; set; }
        public bool IsDefaultTruckAssetIgnored { get; set; }
        public bool IsDefaultTrailerAssetIgnored { get; set; }
        public Action SafetyCheckCompleted { get; }
        public Action SafetyCheckCanceled { get; }
        /// <summary>
        /// Changing the vehicle asset is never allowed by this class.
        /// </summary>
        public bool ChangeVehicleAsset => false;
        /// <summary>
        /// Agrees with ChangeVehicleAsset, so both ways of asking give false.
        /// </summary>
        public bool GetCanChangeVehicleAsset()
        {
            return false;
        }

        /// <summary>
        /// The out parameter must be assigned before returning. Null means there is no reason to
        /// exit.
        /// </summary>
        public bool NeedToExitDvscOnUnsafeAsset(bool isUnsafe, out string reason)
        {
            reason = null;
            return false;
        }

        /// <summary>
        /// The proceed and exit callbacks are never invoked, so a flow that waits on them does not
        /// continue.
        /// </summary>
        public void HandleAssetFailure(string asset, bool isUnsafe, Action proceed = null, Action exit = null)
        {
        
        }

        /// <summary>
        /// The complete and cancel callbacks are never called, and the task finishes without doing
        /// anything.
        /// </summary>
        public async Task StartPreTripSafetyCheck(string truck = null, string trailer = null, Action complete = null, Action cancel = null)
        {

        }

        /// <summary>
        /// Finishes at once without calling complete or cancel, just as the pre-trip check does.
        /// </summary>
        public async Task StartPostTripSafetyCheck(Action complete = null, Action cancel = null)
        {

        }

        /// <summary>
        /// The hook and drop checks complete immediately and change no state.
        /// </summary>
        public async Task StartMidTripHookSafetyCheck()
        {
        
        }

        public async Task StartMidTripDropSafetyCheck()
        {
        
        }

        /// <summary>
        /// Being async void, callers cannot await this method or observe when it finishes.
        /// </summary>
        public async void RevertIncompleteMidTripSafetycheck()
        {
        }

        /// <summary>
        /// The template forms are not read, so nothing is reverted.
        /// </summary>
        public async Task RevertMidTripDrop(IEnumerable<InspectionForm> templateForms)
        {
        
        }

        public async Task RevertMidTripHook(IEnumerable<InspectionForm> templateForms)
        {
        
        }

        /// <summary>
        /// The done callback is never invoked and confirm is ignored, so a flow waiting on done
        /// does not continue.
        /// </summary>
        public async Task RevertMidTripHook(bool confirm = false, Action done = null)
        {
        
        }

        /// <summary>
        /// Same as the hook revert above: done is never called and confirm has no effect.
        /// </summary>
        public async Task RevertMidTripDrop(bool confirm = false, Action done = null)
        {
        
        }
    }
}
