/*
 * Holds the raw SQL text for the inspection tables as string constants, grouped by table:
 * last-inspection records, inspection records, review records, forms, zones and points. Rows form
 * a tree linked through ParentId: a form's ParentId is a record Id, a zone's is a form Id, and a
 * point's is a zone Id. Each ? is a positional parameter bound in order by the caller, and {0}
 * marks text that must be inserted before the query runs.
 */
namespace Ralbebex.Mobile.Persistence.Dvir.Constants
{
    public class DbQueries
    {
        /// <summary>
        /// {0} sits between the table name and the ordering, so the inserted text must be a whole
        /// clause such as a where clause; rows come back newest first by LastInspectionEndTime.
        /// </summary>
        public const string SelectLastInspectionRecordsForSummary = "select * from DVSC_LastInspectionRecord {0} Order By LastInspectionEndTime DESC";
        public const string SelectAllLastInspectionRecords = "select * from DVSC_LastInspectionRecord";
        public const string SelectLastInspectionRecords = "select * from DVSC_LastInspectionRecord where IsLocal = ?";
        public const string SelectLastInspectionRecord = "select * from DVSC_LastInspectionRecord where Id = ?";

        /// <summary>
        /// Walks from record to form to zone to point; the three parameters bind in order as
        /// InspectionPointID, AssetId and IsLocal, and only the point columns are returned.
        /// </summary>
        public const string SelectPreviousAssetInspectionPointState = "select ip.* from DVSC_LastInspectionRecord lir inner join DVSC_InspectionForm if on lir.Id = if.ParentId inner join DVSC_Zone z on if.Id = z.ParentId inner join DVSC_InspectionPoint ip on z.Id = ip.ParentId where ip.InspectionPointID = ? and if.AssetId = ? and lir.IsLocal = ?;";
        /// <summary>
        /// Returns only forms that sit under a last-inspection record, unlike
        /// SelectInspectionFormByAssetId, which matches forms whatever their parent.
        /// </summary>
        public const string SelectPreviousAssetFromCurrentAssetId = "select if.* from DVSC_LastInspectionRecord lif inner join DVSC_InspectionForm if on lif.Id = if.ParentId where if.AssetId = ?;";
            


        public const string SelectInspectionRecord = "select * from DVSC_InspectionRecord where Id = ?";
        /// <summary>
        /// IsInspectionInProgress splits records into in-progress ones (1 here) and complete ones
        /// (0 in SelectCompleteInspectionRecords).
        /// </summary>
        public const string SelectCurrentInspectionRecord = "select * from DVSC_InspectionRecord where IsInspectionInProgress = 1";
        public const string SelectReviewRecord = "select * from DVSC_ReviewInspectionRecord";
        public const string SelectReviewRecordByAssetKey = "select * from DVSC_ReviewInspectionRecord where AssetKey = ?";
        public const string SelectCompleteInspectionRecords = "select * from DVSC_InspectionRecord where IsInspectionInProgress = 0";
        public const string DeleteInspectionRecord = "delete from DVSC_InspectionRecord where Id = ?";

        public const string SelectLastInspectionFormByParentId = "select * from DVSC_InspectionForm where ParentId = ?";
        public const string SelectInspectionForm = "select * from DVSC_InspectionForm where Id = ?";
        public const string SelectInspectionFormByAssetId = "select * from DVSC_InspectionForm where AssetId = ?";
        public const string SelectInspectionFormsByFormId = "select * from DVSC_InspectionForm where FormID = ?";
        /// <summary>
        /// IsTemplate separates live asset forms (0) from template forms (1), and both sets are
        /// also limited to ActiveAsset 1.
        /// </summary>
        public const string SelectAllCurrentInspectionForms = "select * from DVSC_InspectionForm where ActiveAsset == 1 and IsTemplate == 0";
        public const string SelectCurrentInspectionForm = "select * from DVSC_InspectionForm where AssetId = ? and AssetType = ? and ActiveAsset == 1 and IsTemplate == 0";
        public const string DeleteInspectionForm = "delete from DVSC_InspectionForm where Id = ?";
        public const string SelectInspectionFormByParentId = "select * from DVSC_InspectionForm where ParentId = ?";
        public const string SelectInspectionFormByInspectionPointId = "select if.* from DVSC_InspectionForm if inner join DVSC_Zone z on if.Id = z.ParentId inner join DVSC_InspectionPoint ip on z.Id = ip.ParentId where ip.id = ?";
        public const string DeleteReviewRecord = "delete from DVSC_ReviewInspectionRecord where AssetKey= ?";

        public const string SelectTemplateInspectionForm = "select * from DVSC_InspectionForm where AssetKey = ? and IsTemplate == 1";
        /// <summary>
        /// {0} follows the existing conditions, so inserted text must begin with a connective such
        /// as and; rows are ordered by InspectionFormIndex.
        /// </summary>
        public const string SelectAllTemplateInspectionForms = "select * from DVSC_InspectionForm where ActiveAsset == 1 and IsTemplate == 1 {0} ORDER BY InspectionFormIndex";

        public const string SelectInspectionFormZones = "select * from DVSC_Zone where ParentId = ?";
        public const string SelectInspectionFormZone = "select * from DVSC_Zone where ParentId = ? and Name = ?";
        public const string DeleteInspectionFormZones = "delete from DVSC_Zone where ParentId = ?";

        public const string SelectZoneInspectionPoints = "select * from DVSC_InspectionPoint where ParentId = ?";
        /// <summary>
        /// The parameter is a zone Id, so each call removes one zone's points, and
        /// DeleteInspectionFormZones leaves those points in place.
        /// </summary>
        public const string DeleteInspectionFormPoints = "delete from DVSC_InspectionPoint where ParentId = ?";
        public const string DeleteReviewInspectionPoints = "delete from DVSC_ReviewInspectionPoint where ParentAsset= ?";
        public const string SelectAssetReviewInspectionPoints = "select * from DVSC_ReviewInspectionPoint where ParentAsset= ?";
    }
}
