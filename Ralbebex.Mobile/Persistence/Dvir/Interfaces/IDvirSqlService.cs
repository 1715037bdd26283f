/*
 * Declares the storage operations for inspections: saving, reading and deleting inspection
 * records, forms, zones, points, signatures, review records and last-inspection records. Some
 * members return Task and others run synchronously, so callers must await only those that return
 * Task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralbebex.Mobile.Dvir.Model.Models;

namespace Ralbebex.Mobile.Persistence.Dvir.Interfaces
{
    public interface IDvirSqlService
    {
        void UpdateInspectionRecord(InspectionRecord inspectionRecord);
        /// <summary>
        /// isActivePoints is optional and defaults to false when omitted.
        /// </summary>
        bool SaveInspectionRecord(InspectionRecord inspection, bool isActivePoints = false);
        Task<InspectionRecord> GetInspectionRecord(string inspectionRecordId);
        void ResetAllDVSCTables();
        Task<InspectionForm> GetInspectionFormByParentId(string inspectionRecordId);
        InspectionRecord GetCurrentInspectionRecord();
        ReviewableRecord GetAssetReviewRecord();
        bool IsReviewRecordAvailableForAsset(string assetKey);
        ReviewableRecord GetCompleteAssetReviewRecord();
        List<InspectionRecord> GetCompleteInspectionRecords();
        InspectionRecord GetSingleCompleteInspectionRecord();
        Task DeleteInspectionRecordAndChildren(string inspectionRecordId);
        void DeleteCompletedInspectionRecordAndChildren();
        Task DeleteCompleteReviewRecord();
        Task DeleteCompleteReviewRecordByAssetKey(string assetKey);
        void SaveInspectionForms(List<InspectionForm> inspectionForms);
        bool SaveInspectionForm(InspectionForm inspectionForm);
        bool SaveInspectionPoint(InspectionPoint inspectionPoint);
        bool SaveReviewableInspectionPoint(ReviewableInspectionPoint reviewableInspectionPoint);
        /// <summary>
        /// The two GetInspectionForm overloads are told apart only by argument type, an
        /// InspectionForm or a string, so a bare null argument cannot pick one and will not
        /// compile.
        /// </summary>
        Task<InspectionForm> GetInspectionForm(InspectionForm inspectionForm);
        Task<InspectionForm> GetInspectionForm(string assetId);
        InspectionForm FeedFormsWithDefectImages(InspectionForm form);
        List<InspectionForm> GetInactiveInspectionFormsByFormId(string formId);
        Task<IEnumerable<InspectionForm>> GetCurrentInspectionForms();
        Task<InspectionForm> GetCurrentInspectionForm(string assetId, string assetType);
        Task<InspectionForm> GetTemplateInspectionForm(string assetKey);
        /// <summary>
        /// filter is optional, and leaving it out passes null.
        /// </summary>
        Task<List<InspectionForm>> GetAllTemplateInspectionForms(string filter = null);
        Task<IEnumerable<Zone>> GetZonesAsync(string parentId);
        Task<Zone> GetZoneAsync(string parentId, string zoneName);
        Task<IEnumerable<InspectionPoint>> GetInspectionPointsAsync(string parentId);
        Task<bool> DeleteInspectionFormAndChildren(InspectionForm inspectionForm);
        /// <summary>
        /// Exposed read-only, so callers of this interface cannot set it.
        /// </summary>
        bool IsInspectionInProgress { get; }
        void DeleteSignature(InspectionRecord inspectionRecord);
        /// <summary>
        /// The signature arrives as raw bytes together with the record it belongs to.
        /// </summary>
        void AddCustomerSignature(byte[] signatureBytes, InspectionRecord inspectionRecord);

        Task<InspectionForm> GetInspectionFormByInspectionPoint(InspectionPoint inspectionPoint);
        void SaveLastInspectionRecord(LastInspectionRecord record);
        void SaveReviewInspectionRecord(ReviewableRecord record);
        Task<IEnumerable<LastInspectionRecord>> GetAllLastInspectionRecords();

        Task<IEnumerable<LastInspectionRecord>> GetLastInspectionRecords(bool isLocal);

        /// <summary>
        /// Unlike the other last-record reads, this one is synchronous and returns a List.
        /// </summary>
        List<LastInspectionRecord> GetLastInspectionRecordForSummary(string filter);
         
        Task DeleteLastInspectionRecord(LastInspectionRecord lastInspectionRecord);
        /// <summary>
        /// local is optional and defaults to false, while GetPreviousAssetFromCurrentAssetId takes
        /// no such flag.
        /// </summary>
        InspectionPoint GetPreviousAssetInspectionPoint(InspectionPoint currentInspectionPoint, bool local = false);
        InspectionForm GetPreviousAssetFromCurrentAssetId(InspectionPoint currentInspectionPoint);
    }
}
