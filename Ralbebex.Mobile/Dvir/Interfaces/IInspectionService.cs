/*
 * Declares the inspection workflow: configuring it; creating, saving, completing, resetting and
 * deleting inspection records and their forms; and handling template forms, zones, signatures,
 * last inspection records and review records. It also reads the previous defect states of points
 * and starts, finishes or reverts pre-trip, post-trip and mid-trip safety checks. Asset defaults
 * and the current safety check state are exposed as properties. The start methods take optional
 * completion and cancel callbacks, and separate SafetyCheckCompleted and SafetyCheckCanceled
 * actions are exposed as read-only properties.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Core.Enums;

namespace Ralbebex.Mobile.Dvir.Interfaces
{
    public interface IInspectionService
    {
        void SetConfigValues(InspectionProperties inspectionProps);

        /// <summary>
        /// Read-only for callers, since the interface offers no setter.
        /// </summary>
        Boolean IsInspectionInProgress { get; }

        InspectionRecord GetCurrentInspectionRecord();
        InspectionRecord GetInspectionRecordAndSignature(InspectionRecord inspectionRecord);
        Task<InspectionRecord> GetCurrentInspectionRecordAndForms();
        List<InspectionRecord> GetCompleteInspectionRecords();
        InspectionRecord GetSingleCompleteInspectionRecord();
        Task DeleteInspectionRecordAndChildren(string inspectionRecordId);
        void DeleteCompletedInspectionRecordAndChildren();

        Task DeleteCompleteReviewRecord();
        Task DeleteCompleteReviewRecordByAssetKey(string assetKey);

        /// <summary>
        /// Takes both a record id and a form id, unlike DeleteInspectionRecordAndChildren, which
        /// takes only the record id.
        /// </summary>
        Task DeleteInspectionRecord(string inspectionRecordID, string inspectionFormId);
        Task<List<Zone>> GetZones(string parentId);
        Task RemoveCurrentInspectionRecord();
        Task<Boolean> CompleteInspection();
        Task<List<InspectionForm>> CompleteInformalInspectionRecord();
        Task AbandonInspection();
        Task<InspectionRecord> CreateSafetyCheckInspectionRecord(String inspectionReportId);
        void ResetAllDVSCTables();
        void SetInspectionStartTime();
        Task<InspectionRecord> ResetCurrentInspectionRecord();
        Task<InspectionRecord> ResetCurrentInspectionRecordWithoutOdometerUpdate();
        /// <summary>
        /// Returns a bool rather than a Task, so callers get the outcome directly; isActivePoints
        /// defaults to false.
        /// </summary>
        bool SaveInspectionRecord(InspectionRecord inspection, Boolean isActivePoints = false);
        Task DeleteOldLifeCyclesAndAllTemplateForms();

        /// <summary>
        /// The hook and drop mandatory flags can be set by any caller that holds the interface.
        /// </summary>
        Boolean IsInspectionForHookMandatory { get; set; }
        Boolean IsInspectionForDropMandatory { get; set; }

        Task<InspectionForm> GetInspectionFormByInspectionPoint(InspectionPoint inspectionPoint);
        /// <summary>
        /// DeleteInspectionFormAndChildren has two overloads, one taking an asset id string and one
        /// taking the form object. DeleteInactiveInspectionFormAndChildren takes a form id instead.
        /// </summary>
        Task<bool> DeleteInspectionFormAndChildren(string assetId);
        Task<bool> DeleteInactiveInspectionFormAndChildren(string formId);
        Task<bool> DeleteInspectionFormAndChildren(InspectionForm inspectionForm);


        Task<List<InspectionForm>> GetCurrentInspectionForms();
        Task<InspectionForm> GetCurrentInspectionForm(String assetType, String assetId);
        void SaveInspectionForms(List<InspectionForm> inspections);
        /// <summary>
        /// Takes the template forms and a parent id and returns an IEnumerable synchronously, with
        /// no Task.
        /// </summary>
        IEnumerable<InspectionForm> InstantiateTemplateInspectionForms(IEnumerable<InspectionForm> inspectionForms, String parentId);

        Task<IEnumerable<InspectionForm>> HandleTransitionForTemplateInspectionForms(Boolean istransitive);


        /// <summary>
        /// filter is optional and defaults to null, as it does on GetAllTemplateInspectionForms and
        /// on the last-record loaders below.
        /// </summary>
        Task<List<InspectionForm>> GetAllCompleteTemplateInspectionForms(string filter = null);
        Task<InspectionForm> GetCompleteTemplateInspectionForms(string assetKey);
        Task<List<InspectionForm>> GetAllTemplateInspectionForms(string filter = null);
        Task DeleteTemplateInspectionFormForAsset(string assetKey);

        InspectionForm FeedFormsWithDefectImages(InspectionForm form);

        Task<Zone> GetZone(String parentId, String zoneName);
        Task<List<InspectionPoint>> GetZoneInspectionPoints(Zone zone);

        ImageServerMedia GetUserSignatureMedia(String inspectionRecordId);
        void DeleteSignature(InspectionRecord inspectionRecord);
        /// <summary>
        /// The signature arrives as raw bytes together with the record it belongs to.
        /// </summary>
        void AddCustomerSignature(Byte[] signatureBytes, InspectionRecord inspectionRecord);

        Task<IEnumerable<LastInspectionRecord>> GetAllLastInspectionRecords();
        Task DeleteAssetLifeCycle(string assetKey);
        Task DeleteAllAssetLifeCycles();
        void SaveLastInspectionRecord(LastInspectionRecord record);
        /// <summary>
        /// Takes the safety check state explicitly, separately from the VehicleSafetyCheckState
        /// property on this interface.
        /// </summary>
        void SaveLastInspectionRecordFromCurrentInspectionType(LastInspectionRecord record, VehicleSafetyCheckState safetyCheckType);

        void SaveReviewInspectionRecord(ReviewableRecord record);
        ReviewableRecord GetAssetReviewRecord();
        Boolean IsReviewRecordAvailableForAsset(string assetKey);
        ReviewableRecord GetCompleteAssetReviewRecord();

        /// <summary>
        /// Asynchronous and returns a Boolean, unlike the synchronous SaveReviewInspectionRecord.
        /// </summary>
        Task<Boolean> FinishReviewRecord(ReviewableRecord record);

        /// <summary>
        /// RevertMidTripDrop and RevertMidTripHook are each overloaded. One version takes template
        /// forms; the other takes a confirm flag that defaults to false and an optional done
        /// callback.
        /// </summary>
        Task RevertMidTripDrop(IEnumerable<InspectionForm> templateForms);
        Task RevertMidTripHook(IEnumerable<InspectionForm> templateForms);
        Task<List<LastInspectionRecord>> GetOnlyCurrentAssetLastInspectionRecords(Boolean isLocal = false);
        Task<List<LastInspectionRecord>> GetOnlyCurrentAssetLastInspectionRecordsForSummary(string filter = null);
        Task<List<LastInspectionRecord>> LoadLastInspectionRecords(string filter = null);

        Task<List<LastInspectionRecord>> FillLastInspectionRecordsWithChildrenForms(List<LastInspectionRecord> records);

        /// <summary>
        /// PreviousDefectState and PreviousDefectColumn share a signature and a return type, so
        /// only their implementations tell them apart.
        /// </summary>
        ModelEnums.DefectState PreviousDefectState(InspectionPoint inspectionPoint);
        ModelEnums.DefectState PreviousDefectColumn(InspectionPoint inspectionPoint);
        ModelEnums.DefectState ReviewPointPreviousDefectState(ReviewableInspectionPoint reviewableInspectionPoint);
        InspectionPoint PreviousInspectionPoint(InspectionPoint inspectionPoint);
        Boolean InspectionPointIsFixed(InspectionPoint inspectionPoint);
        Boolean IsReviewPointFixed(ReviewableInspectionPoint reviewableInspectionPoint);
        Boolean WasInspectionPointCritical(InspectionPoint inspectionPoint);
        Boolean WasReviewPointCritical(ReviewableInspectionPoint reviewableInspectionPoint);
        Boolean HasAnyPointFixed();

        String DBDump();

        /// <summary>
        /// Both readable and writable, so any holder of the interface can change the current safety
        /// check state.
        /// </summary>
        VehicleSafetyCheckState VehicleSafetyCheckState { get; set; }

        /// <summary>
        /// The default asset ids are read-only, while the matching not-safe and ignored flags below
        /// can be set.
        /// </summary>
        String DefaultTruckAssetId { get; }
        String DefaultTrailerAssetId { get; }
        bool IsDefaultTruckAssetNotSafe { get; set; }
        bool IsDefaultTrailerAssetNotSafe { get; set; }
        bool IsDefaultTruckAssetIgnored { get; set; }
        bool IsDefaultTrailerAssetIgnored { get; set; }

        bool ChangeVehicleAsset { get; }

        /// <summary>
        /// Read-only, so callers can invoke these actions but cannot replace them.
        /// </summary>
        Action SafetyCheckCompleted { get; }
        Action SafetyCheckCanceled { get; }

        bool GetCanChangeVehicleAsset();
        /// <summary>
        /// Returns the decision and passes the explanation back through the out parameter reason.
        /// </summary>
        bool NeedToExitDvscOnUnsafeAsset(bool isUnsafe, out String reason);
        /// <summary>
        /// proceed and exit are optional callbacks, and both default to null.
        /// </summary>
        void HandleAssetFailure(string asset, bool isUnsafe, Action proceed = null, Action exit = null);
        /// <summary>
        /// The truck id, trailer id and both callbacks are optional, and all default to null.
        /// </summary>
        Task StartPreTripSafetyCheck(String truck = null, String trailer = null, Action complete = null, Action cancel = null);
        Task StartPostTripSafetyCheck(Action complete = null, Action cancel = null);

        /// <summary>
        /// The mid-trip starts take no callbacks, unlike the pre-trip and post-trip starts.
        /// </summary>
        Task StartMidTripHookSafetyCheck();
        Task StartMidTripDropSafetyCheck();

        /// <summary>
        /// Synchronous, unlike the other mid-trip revert calls.
        /// </summary>
        void RevertIncompleteMidTripSafetycheck();
        Task RevertMidTripHook(Boolean confirm = false, Action done = null);
        Task RevertMidTripDrop(Boolean confirm = false, Action done = null);
    }
}
