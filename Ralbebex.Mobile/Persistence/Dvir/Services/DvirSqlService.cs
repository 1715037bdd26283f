/*
 * Stores and loads inspection data in DVSC_ tables through IDvirDatabaseService: in-progress and
 * completed inspection records, review records and last-inspection records, with the forms, zones
 * and points under them. Saving walks the tree from the record down to each point. Each parent
 * gets a fresh Guid Id, and that Id is copied into each child's ParentId before the child is
 * written, so rows link by ParentId. Loading reverses that walk with one query per level and
 * attaches defect images and signatures, which come from IImageServerMediaDBService by owner Id.
 * Deletion loads child lists first and removes rows bottom-up, while review points link to their
 * record by asset key instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using Unity;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Persistence.Dvir.Interfaces;
using Ralbebex.Mobile.Persistence.Interfaces;
using Ralbebex.Mobile.UiControls.Utilities;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Persistence.Dvir.Services
{
  /// <summary>
  /// Holds no state of its own beyond its injected and resolved services, so every member call goes
  /// straight to the database.
  /// </summary>
  public class DvirSqlService : IDvirSqlService
  {
    #region Dependencies

    /// <summary>
    /// Unity fills these [Dependency] properties after construction, so they are usable only once
    /// the container has built the instance.
    /// </summary>
    [Dependency]
    public IDvirDatabaseService DatabaseService { get; set; }
    [Dependency]
    public ILoggerService Logger { get; set; }

    /// <summary>
    /// Unlike the injected properties, these two call Resolver.Resolve on every access rather than
    /// holding an instance.
    /// </summary>
    public ImageServerMediaUtil ImgUtil => Resolver.Resolve<ImageServerMediaUtil>();

    public IImageServerMediaDBService MediaDBService => Resolver.Resolve<IImageServerMediaDBService>();

    #endregion

    /// <summary>
    /// All DVSC data held by DatabaseService goes through the single DropDatabase(true) call, so
    /// every stored record, form, zone, point and review row is affected.
    /// </summary>
    public void ResetAllDVSCTables()
    {
      Logger.Information("Deleting all DVSC table data");
      DatabaseService.DropDatabase(true);
      Logger.Information("DVSC tables data are recreated");
    }

    /// <summary>
    /// Writes back an already saved tree level by level: the record, its forms, each form's zones,
    /// then each zone's points. Existing Ids are kept, unlike the Save methods, which assign new
    /// ones. There are no null checks here, so every ListInspectionForms, ListZones and
    /// ListInspectionPoints along the way must be non-null.
    /// </summary>
    public void UpdateInspectionRecord(InspectionRecord inspectionRecord)
    {
      DatabaseService.Update(inspectionRecord);
      UpdateInspectionForms(inspectionRecord.ListInspectionForms.InspectionForms);
      inspectionRecord.ListInspectionForms.InspectionForms.ForEach(f => {
        UpdateInspectionFormZones(f.ListZones.Zones);
        f.ListZones.Zones.ForEach(z => UpdateZoneInspectionPoints(z.ListInspectionPoints.InspectionPoints));
      });
    }

    private void UpdateInspectionForms(List<InspectionForm> inspectionForms)
    {
      inspectionForms.ForEach(f => DatabaseService.Update(f));
    }

    private void UpdateInspectionFormZones(List<Zone> zones)
    {
      zones.ForEach(z => DatabaseService.Update(z));
    }

    private void UpdateZoneInspectionPoints(List<InspectionPoint> inspectionPoints)
    {
      inspectionPoints.ForEach(p => DatabaseService.Update(p));
    }

    /// <summary>
    /// Inserts the record without assigning it an Id. Its single InspectionForm is then linked to
    /// whatever Id the record holds after Insert and saved through SaveInspectionForm, which gives
    /// the form a new Id of its own. Any exception is logged and rethrown.
    /// </summary>
    public void SaveLastInspectionRecord(LastInspectionRecord lastInspectionRecord)
    {
      Logger.Information("Start saving LastInspectionRecord: {record} to DB", lastInspectionRecord);
      try
      {
        DatabaseService.Insert(lastInspectionRecord);
        Logger.Information("LastInspectionRecord saved in DB");
        if (lastInspectionRecord?.InspectionForm != null)
        {
          var form = lastInspectionRecord.InspectionForm;
          form.ParentId = lastInspectionRecord.Id;
          SaveInspectionForm(form);
        }
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failed to save Inspection Record");
        throw;
      }
    }

    /// <summary>
    /// Review points link to the record by AssetKey rather than by Id. Each point's ParentAsset is
    /// set from the record's AssetKey before it is written, and that is the key
    /// GetCompleteAssetReviewRecord and the delete methods use to find the points again.
    /// </summary>
    public void SaveReviewInspectionRecord(ReviewableRecord reviewRecord)
    {
      Logger.Information("Start saving ReviewInspectionRecord: {record} to DB", reviewRecord);
      try
      {
        DatabaseService.Insert(reviewRecord);
        Logger.Information("ReviewInspectionRecord saved in DB");
        if (reviewRecord?.ReviewablePoints != null)
        {
          foreach (var reviewablePoint in reviewRecord.ReviewablePoints)
          {
            reviewablePoint.ParentAsset = reviewRecord.AssetKey;
            SaveReviewableInspectionPoint(reviewablePoint);
          }
        }
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failed to save Review Record");
        throw;
      }
    }

    /// <summary>
    /// The record always gets a new Guid Id before Insert, and each form's ParentId is set from it.
    /// Returns true only when Insert reports one row; child save results don't count, though any
    /// exception from them is logged and rethrown.
    /// </summary>
    public bool SaveInspectionRecord(InspectionRecord inspectionRecord, bool isActivePoints = false)
    {
      Logger.Information("Start saving InspectionRecord: {inspectionRecord} to DB", inspectionRecord);
      try
      {
        inspectionRecord.Id = Guid.NewGuid().ToString();

        var result = DatabaseService.Insert(inspectionRecord);
        Logger.Information("Inspection Record saved in DB");
        if (inspectionRecord?.ListInspectionForms?.InspectionForms != null)
        {
          foreach (var form in inspectionRecord.ListInspectionForms.InspectionForms)
          {
            form.ParentId = inspectionRecord.Id;
            SaveInspectionForm(form);
          }
        }
        return result == 1;
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failed to save Inspection Record");
        throw;
      }
    }

    /// <summary>
    /// Saves each form on its own; ParentId is left as the caller set it, since none is assigned
    /// here.
    /// </summary>
    public void SaveInspectionForms(List<InspectionForm> inspectionForms)
    {
      foreach (var form in inspectionForms)
      {
        SaveInspectionForm(form);
      }
    }

    /// <summary>
    /// Assigns a new Id, writes with InsertOrReplace and cascades to the zones, whose ParentId
    /// becomes that Id. Returns true when the form write reports one row; zone results don't affect
    /// it.
    /// </summary>
    public bool SaveInspectionForm(InspectionForm inspectionForm)
    {
      try
      {
        Logger.Information("Dvir - Saving AssetType: {0} and AssetID: {1} inspection form.", inspectionForm.AssetType, inspectionForm.AssetId);
        inspectionForm.Id = Guid.NewGuid().ToString();
        var result = DatabaseService.InsertOrReplace(inspectionForm);
        if (inspectionForm?.ListZones?.Zones != null)
        {
          foreach (var zone in inspectionForm.ListZones.Zones)
          {
            zone.ParentId = inspectionForm.Id;
            SaveZone(zone);
          }
        }
        return result == 1;
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Error while saving Dvir inspection form  AssetType: {0} and AssetID: {1}", inspectionForm.AssetType, inspectionForm.AssetId);
        throw;
      }
    }

    /// <summary>
    /// Follows the same pattern as the other saves: new Id, write, then each point gets the zone's
    /// Id as ParentId and is saved. Unlike the other save methods, it returns nothing.
    /// </summary>
    private void SaveZone(Zone zone, bool isActivePoints = false)
    {
      Logger.Information("Dvir - Saving name: {0} Zone.", zone.Name);
      try
      {
        zone.Id = Guid.NewGuid().ToString();
        DatabaseService.InsertOrReplace(zone);


        if (zone?.ListInspectionPoints?.InspectionPoints != null)
        {
          foreach (var point in zone.ListInspectionPoints.InspectionPoints)
          {
            point.ParentId = zone.Id;
            SaveInspectionPoint(point);
          }
        }
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Error while saving Dvir inspection zone  Name: {0} ", zone.Name);
        throw;
      }
    }

    /// <summary>
    /// Inactive points are not written and return false. The new Id is assigned before that check,
    /// so an inactive point still leaves with a fresh Id even though no row holds it.
    /// </summary>
    public bool SaveInspectionPoint(InspectionPoint inspectionPoint)
    {
      Logger.Information("Dvir - Saving name: {0} InspectionPoint.", inspectionPoint.Name);
      try
      {
        inspectionPoint.Id = Guid.NewGuid().ToString();
        if (!inspectionPoint.ActivePoint)
        {
          return false;
        }

        var result = DatabaseService.InsertOrReplace(inspectionPoint);
        //If things are saved in DB, result is 1. If not, it's 0
        return result == 1;
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Error while saving Dvir inspection InspectionPoint  Name: {0} ", inspectionPoint.Name);
        throw;
      }
    }

    /// <summary>
    /// Writes the point with the Id it already has; no new Id is generated for review points.
    /// </summary>
    public bool SaveReviewableInspectionPoint(ReviewableInspectionPoint reviewableInspectionPoint)
    {
      Logger.Information("Dvir - Saving name: {0} ReviewableInspectionPoint", reviewableInspectionPoint.PointName);
      try
      {
        var result = DatabaseService.InsertOrReplace(reviewableInspectionPoint);
        //If things are saved in DB, result is 1. If not, it's 0
        return result == 1;
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Error while saving Dvir ReviewableInspectionPoint  Name: {0} ", reviewableInspectionPoint.PointName);
        throw;
      }
    }

    /// <summary>
    /// Runs the in-progress query on every read, including the signature lookup. It throws whenever
    /// GetCurrentInspectionRecord does, for example when two records are marked in progress.
    /// </summary>
    public bool IsInspectionInProgress
    {
      get
      {
        var inspectionRecord = GetCurrentInspectionRecord();
        return inspectionRecord != null && inspectionRecord.IsInspectionInProgress;
      }
    }

    /// <summary>
    /// At most one record may be in progress: 0 rows gives null, 1 row gives that record with its
    /// signature attached, and 2 or more rows throws. Forms are not loaded here.
    /// </summary>
    public InspectionRecord GetCurrentInspectionRecord()
    {
      var inspectionRecords = DatabaseService.Query<InspectionRecord>(
        "select * from DVSC_InspectionRecord where IsInspectionInProgress = 1");

      if (inspectionRecords == null)
      {
        return null;
      }

      if (inspectionRecords.Count > 1)
      {
        throw new Exception("Too many current inspection records");
      }

      if (inspectionRecords.Any())
      {
        var result = inspectionRecords[0];
        // The signature is the first media item owned by the record's Id, the same owner Id
        // AddCustomerSignature writes. With no media, FirstOrDefault leaves UserSignature null.
        result.UserSignature = MediaDBService.GetImageServerMediaById(result.Id).FirstOrDefault();
        return result;
      }

      return null;
    }

    /// <summary>
    /// The query has no ORDER BY, so "last" is the last row in whatever order the database returns.
    /// Points are not loaded here.
    /// </summary>
    public ReviewableRecord GetAssetReviewRecord()
    {
      var reviewRecord = DatabaseService.Query<ReviewableRecord>("select * from DVSC_ReviewInspectionRecord").LastOrDefault();

      return reviewRecord;
    }

    /// <summary>
    /// True when at least one review record row has this asset key; a null result counts as none.
    /// </summary>
    public bool IsReviewRecordAvailableForAsset(string assetKey)
    {
      var inspectionRecords = DatabaseService.Query<ReviewableRecord>(
        "select * from DVSC_ReviewInspectionRecord where AssetKey = ?", assetKey);

      return inspectionRecords != null && inspectionRecords.Count > 0;
    }

    /// <summary>
    /// Points are found by matching the record's AssetKey against ParentAsset, the same link
    /// SaveReviewInspectionRecord writes. When none are found, the record's existing
    /// ReviewablePoints value is kept rather than replaced with an empty list.
    /// </summary>
    public ReviewableRecord GetCompleteAssetReviewRecord()
    {
      var reviewRecord = GetAssetReviewRecord();
      if (reviewRecord != null)
      {
        var reviewablePoints = DatabaseService.Query<ReviewableInspectionPoint>("select * from DVSC_ReviewInspectionPoint where ParentAsset= ?", reviewRecord.AssetKey);
        if (reviewablePoints.Count > 0)
        {
          reviewRecord.ReviewablePoints = reviewablePoints;
        }
      }

      return reviewRecord;
    }

    /// <summary>
    /// Loads every completed record (IsInspectionInProgress = 0) with its full tree. Cost grows
    /// with the tree: one query per record for its forms, one per form for zones, one per zone for
    /// points, and one media lookup per point.
    /// </summary>
    public List<InspectionRecord> GetCompleteInspectionRecords()
    {
      var result = DatabaseService.Query<InspectionRecord>(
        "select * from DVSC_InspectionRecord where IsInspectionInProgress = 0");
      result.ForEach(prof => FeedFormsToRecord(prof));
      return result;
    }

    /// <summary>
    /// Orders completed records by InspectionStartTime and fully loads only the first, the one with
    /// the earliest start; returns null when there are none. A warning is logged when more than one
    /// exists, but the others are left as they are.
    /// </summary>
    public InspectionRecord GetSingleCompleteInspectionRecord()
    {
      var result = DatabaseService.Query<InspectionRecord>(
          "select * from DVSC_InspectionRecord where IsInspectionInProgress = 0")
        .OrderBy(r => r.InspectionStartTime);
      if (result != null && result.Any())
      {
        if (result.Count() > 1)
        {
          Logger.Warning("More than one in-progress record found. Problem with current inspection record");
        }
      }

      return result.Any() ? FeedFormsToRecord(result.First()) : null;
    }

    /// <summary>
    /// Replaces the record's form list with the forms whose ParentId is the record's Id, then fills
    /// each form's zones, points and defect images. It mutates and returns the same record
    /// instance.
    /// </summary>
    private InspectionRecord FeedFormsToRecord(InspectionRecord record)
    {
      record.ListInspectionForms.InspectionForms = DatabaseService.Query<InspectionForm>("select * from DVSC_InspectionForm where ParentId = ?", record.Id);      
      record.ListInspectionForms.InspectionForms
        .ForEach(form => FeedFormsWithDefectImages(form));
      return record;
    }

    /// <summary>
    /// Overwrites the form's zones, and each zone's points, with fresh query results, then attaches
    /// defect images to every point. Whatever lists the form carried in memory are discarded.
    /// </summary>
    public InspectionForm FeedFormsWithDefectImages(InspectionForm form)
    {
      form.ListZones.Zones =DatabaseService.Query<Zone>("select * from DVSC_Zone where ParentId = ?", form.Id);
      form.ListZones.Zones
        .ForEach(z =>
          {
            z.ListInspectionPoints.InspectionPoints = DatabaseService.Query<InspectionPoint>("select * from DVSC_InspectionPoint where ParentId = ?", z.Id);
            z.ListInspectionPoints.InspectionPoints
              .ForEach(point => FeedPointWithDefectImages(point));
          } );

      return form;
    }

    /// <summary>
    /// Defect images are the media owned by the point's Id. DefectImages is set only when at least
    /// one image is found; otherwise the point keeps its existing value.
    /// </summary>
    private InspectionPoint FeedPointWithDefectImages(InspectionPoint point)
    {
      var defectImages = MediaDBService.GetImageServerMediaById(point.Id);
      if (defectImages != null && defectImages.Count > 0)
      {
        point.DefectImages = new DefectImageCollection() { DefectImages = defectImages };
      }

      return point;
    }

    /// <summary>
    /// Removes the review record picked by GetCompleteAssetReviewRecord (the last row, as in
    /// GetAssetReviewRecord) together with its points, matching both by AssetKey. Does nothing when
    /// no review record exists, and the database work runs on a thread-pool thread through
    /// Task.Run.
    /// </summary>
    public async Task DeleteCompleteReviewRecord()
    {
      var reviewRecord = GetCompleteAssetReviewRecord();
      try
      {
        if (reviewRecord != null)
        {
          await Task.Run(() =>
          {
            reviewRecord.ReviewablePoints?.ForEach(point =>
            {
              DatabaseService.Query<ReviewableInspectionPoint>("delete from DVSC_ReviewInspectionPoint where ParentAsset= ?", reviewRecord.AssetKey);
            });
            DatabaseService.Query<ReviewableRecord>("delete from DVSC_ReviewInspectionRecord where AssetKey= ?", reviewRecord.AssetKey);
            Logger.Information("Dvir - Deleted record data of : {0} ReviewableInspectionRecord", reviewRecord.AssetKey);
          }).ConfigureAwait(false);
        }
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Error while deleting Dvir ReviewableInspectionRecord  of asset : {0} ", reviewRecord.AssetKey);
        throw;
      }
    }

    /// <summary>
    /// Deletes by key without loading anything first: points whose ParentAsset matches go first,
    /// then the record. A null or empty key does nothing and the task completes at once.
    /// </summary>
    public async Task DeleteCompleteReviewRecordByAssetKey(string assetKey)
    {
      try
      {
        if(!string.IsNullOrEmpty(assetKey))
        {
          await Task.Run(() =>
          {            
            DatabaseService.Query<ReviewableInspectionPoint>("delete from DVSC_ReviewInspectionPoint where ParentAsset= ?", assetKey);            
            
            DatabaseService.Query<ReviewableRecord>("delete from DVSC_ReviewInspectionRecord where AssetKey= ?", assetKey);
            Logger.Information("Dvir - Deleted record data of: {0} ReviewableInspectionRecord", assetKey);
          }).ConfigureAwait(false);
        }        

      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Error while deleting Dvir ReviewableInspectionRecord by assetKey : {0} ", assetKey);
        throw;
      }
    }

    /// <summary>
    /// Only completed records with a real time span qualify: InspectionStartTime must be after
    /// DateTime.MinValue and InspectionEndTime after the start. For example, a record with start
    /// 08:00 and end 09:00 is deleted, while one whose end equals its start, or whose start is
    /// unset, stays.
    /// </summary>
    public void DeleteCompletedInspectionRecordAndChildren()
    {
      var records = DatabaseService.Query<InspectionRecord>("select * from DVSC_InspectionRecord where IsInspectionInProgress = 0")
        .Where(r => r.InspectionStartTime > DateTime.MinValue && r.InspectionEndTime > r.InspectionStartTime).ToList();

      records.ForEach(record =>
      {
        // Each deletion is waited on synchronously, one record after another, so this call blocks
        // its thread until every qualifying tree is gone.
        DeleteInspectionRecordAndChildren(record.Id).GetAwaiter().GetResult();
      });
    }

    /// <summary>
    /// Loads the form, zone and point lists into the object graph before deleting, because
    /// DeleteInspectionFormAndChildren only walks form.ListZones.Zones and deletes by those Ids.
    /// The record row is deleted last, after its forms; an unknown Id does nothing.
    /// </summary>
    public async Task DeleteInspectionRecordAndChildren(string inspectionRecordId)
    {
      await Task.Run(async () =>
      {
        var record = DatabaseService.Query<InspectionRecord>("select * from DVSC_InspectionRecord where Id = ?", inspectionRecordId).FirstOrDefault();
        if (record != null)
        {
          record.ListInspectionForms.InspectionForms =
            DatabaseService.Query<InspectionForm>("select * from DVSC_InspectionForm where ParentId = ?", inspectionRecordId);
          await record.ListInspectionForms.InspectionForms.ForEachAsync(async form =>
          {
            form.ListZones.Zones = DatabaseService.Query<Zone>("select * from DVSC_Zone where ParentId = ?", form.Id);
            form.ListZones.Zones.ForEach(zone =>
            {
              zone.ListInspectionPoints.InspectionPoints =
                DatabaseService.Query<InspectionPoint>("select * from DVSC_InspectionPoint where ParentId = ?", zone.Id);
            });
            await DeleteInspectionFormAndChildren(form);
          });
          DatabaseService.Query<InspectionPoint>("delete from DVSC_InspectionRecord where Id = ?", inspectionRecordId);
        }
      }).ConfigureAwait(false);
    }

    /// <summary>
    /// Returns the bare record row, or null for an unknown Id; forms and the signature are not
    /// loaded.
    /// </summary>
    public async Task<InspectionRecord> GetInspectionRecord(string inspectionRecordId)
    {
      return await Task.Run(() =>
      {
        return DatabaseService.Query<InspectionRecord>("select * from DVSC_InspectionRecord where Id = ?", inspectionRecordId).FirstOrDefault();
      }).ConfigureAwait(false);
    }

    ///<summary>
    /// Gets an InspectionForm by its DB id as an ASYNC operation
    ///</summary>
    public async Task<InspectionForm> GetInspectionForm(InspectionForm inspectionForm)
    {
      return await Task.Run(() =>
      {
        // A null form binds a null Id, which SQL equality never matches, so the result is then
        // null.
        return DatabaseService.Query<InspectionForm>("select * from DVSC_InspectionForm where Id = ?", inspectionForm?.Id).FirstOrDefault();
      }).ConfigureAwait(false);
    }

    ///<summary>
    /// Gets an InspectionForm by its AssetId string as an ASYNC operation
    ///</summary>
    public async Task<InspectionForm> GetInspectionForm(string assetId)
    {
      // Returns the first form for the asset with no filter on ActiveAsset or IsTemplate, so a
      // template or inactive form can come back.
      return await Task.Run(() =>
      {
        return DatabaseService.Query<InspectionForm>("select * from DVSC_InspectionForm where AssetId = ?", assetId).FirstOrDefault();
      }).ConfigureAwait(false);
    }

    /// <summary>
    /// The FormID match runs in SQL and the rest runs in memory. A form is kept only if it is
    /// inactive and its AssetState string converts to Deleted, with Pending passed as the
    /// conversion's default.
    /// </summary>
    public List<InspectionForm> GetInactiveInspectionFormsByFormId(string formId)
    {
      return DatabaseService.Query<InspectionForm>("select * from DVSC_InspectionForm where FormID = ?", formId).Where(form =>
        form.ActiveAsset == false && EnumUtil.ToEnum(form.AssetState, ModelEnums.AssetState.Pending) == ModelEnums.AssetState.Deleted).ToList();
    }

    /// <summary>
    /// Returns only the first form under the record even when several exist; zones are not loaded.
    /// </summary>
    public async Task<InspectionForm> GetInspectionFormByParentId(string inspectionRecordId)
    {
      return await Task.Run(() =>
      {
        return DatabaseService.Query<InspectionForm>("select * from DVSC_InspectionForm where ParentId = ?", inspectionRecordId).FirstOrDefault();
      }).ConfigureAwait(false);
    }

    /// <summary>
    /// Returns active, non-template forms without their zones or points.
    /// </summary>
    public async Task<IEnumerable<InspectionForm>> GetCurrentInspectionForms()
    {
      return await Task.Run(() =>
      {
        return DatabaseService.Query<InspectionForm>("select * from DVSC_InspectionForm where ActiveAsset == 1 and IsTemplate == 0");
      }).ConfigureAwait(false);
    }

    /// <summary>
    /// Finds the active, non-template form for the asset id and type, then loads its zones, points
    /// and defect images. Returns null when no form matches.
    /// </summary>
    public async Task<InspectionForm> GetCurrentInspectionForm(string assetId, string assetType)
    {
      return await Task.Run(() =>
      {
        var result = DatabaseService.Query<InspectionForm>(
          "select * from DVSC_InspectionForm where AssetId = ? and AssetType = ? and ActiveAsset == 1 and IsTemplate == 0",
          assetId, assetType).FirstOrDefault();
        result = result == null ? null : FeedFormsWithDefectImages(result);
        return result;
      }).ConfigureAwait(false);
    }

    /// <summary>
    /// Each asset key may have at most one template: none gives null, and more than one throws an
    /// exception that surfaces when the returned task is awaited.
    /// </summary>
    public async Task<InspectionForm> GetTemplateInspectionForm(string assetKey)
    {
      return await Task.Run(() =>
      {
        var templateList =
          DatabaseService.Query<InspectionForm>("select * from DVSC_InspectionForm where AssetKey = ? and IsTemplate == 1", assetKey);
        if (templateList.Count > 1)
        {
          throw new Exception("Too many template inspection form for one asset");
        }

        if (templateList.Any())
        {
          return templateList.FirstOrDefault();
        }
        return null;
      });
    }

    /// <summary>
    /// A non-empty filter is spliced into the SQL text after "and", so it must be a complete SQL
    /// condition on DVSC_InspectionForm columns. For example, "AssetType = 'X'" yields "...
    /// IsTemplate == 1  and AssetType = 'X'  ORDER BY InspectionFormIndex"; a null or empty filter
    /// adds nothing.
    /// </summary>
    public async Task<List<InspectionForm>> GetAllTemplateInspectionForms(string filter = null)
    {
      return await Task.Run(() =>
      {
        var additionalFilter = !string.IsNullOrEmpty(filter) ? $" and {filter} " : string.Empty;
        var query = $"select * from DVSC_InspectionForm where ActiveAsset == 1 and IsTemplate == 1 {additionalFilter} ORDER BY InspectionFormIndex";
        return DatabaseService.Query<InspectionForm>(query);
      }).ConfigureAwait(false);
    }

    /// <summary>
    /// Deletes by the zone Ids held in memory, so inspectionForm.ListZones.Zones must already be
    /// loaded; points of zones missing from that list stay. The order is points per zone, then all
    /// zones under the form, then the form itself, and it returns true once the statements have
    /// run.
    /// </summary>
    public async Task<bool> DeleteInspectionFormAndChildren(InspectionForm inspectionForm)
    {
      return await Task.Run(() =>
      {
        inspectionForm.ListZones.Zones.ForEach(zone =>
        {
          zone.ListInspectionPoints.InspectionPoints = DatabaseService.Query<InspectionPoint>("delete from DVSC_InspectionPoint where ParentId = ?", zone.Id);
        });
        DatabaseService.Query<Zone>("delete from DVSC_Zone where ParentId = ?", inspectionForm.Id);
        DatabaseService.Query<InspectionForm>("delete from DVSC_InspectionForm where Id = ?", inspectionForm.Id);
        return true;
      }).ConfigureAwait(false);
    }

    ///<summary>
    /// Gets a List of Zones based on parent InspectionForm
    ///</summary>
    public async Task<IEnumerable<Zone>> GetZonesAsync(string parentId)
    {
      // Cast and ToList copy the query result into a new List<Zone>.
      return await Task.Run(() =>
      {
        return DatabaseService.Query<Zone>("select * from DVSC_Zone where ParentId = ?", parentId).Cast<Zone>().ToList();
      }).ConfigureAwait(false);
    }

    /// <summary>
    /// Returns the first zone under the parent with exactly that name, or null.
    /// </summary>
    public async Task<Zone> GetZoneAsync(string parentId, string zoneName)
    {
      return await Task.Run(() =>
      {
        return DatabaseService.Query<Zone>("select * from DVSC_Zone where ParentId = ? and Name = ?", parentId, zoneName).FirstOrDefault();
      }).ConfigureAwait(false);
    }

    /// <summary>
    /// Loads the points under the parent and attaches each point's defect images before returning
    /// them as a list.
    /// </summary>
    public async Task<IEnumerable<InspectionPoint>> GetInspectionPointsAsync(string parentId)
    {
      return await Task.Run(() =>
      {
        var inspectionPoints = DatabaseService.Query<InspectionPoint>("select * from DVSC_InspectionPoint where ParentId = ?", parentId);
        inspectionPoints.ForEach(point => FeedPointWithDefectImages(point));
        return inspectionPoints.ToList();
      }).ConfigureAwait(false);
    }

    /// <summary>
    /// Removes only the first media item owned by the record's Id; a null record or an empty Id
    /// does nothing.
    /// </summary>
    public void DeleteSignature(InspectionRecord inspectionRecord)
    {
      if (!string.IsNullOrEmpty(inspectionRecord?.Id))
      {
        var media = MediaDBService.GetImageServerMediaById(inspectionRecord.Id)?.FirstOrDefault();
        if (media != null)
        {
          DatabaseService.Delete(media);
        }
      }
    }

    /// <summary>
    /// The old signature is removed first, then the new one is stored with the record's Id as
    /// OwnerId, the key GetCurrentInspectionRecord reads back. The record's Id must therefore be
    /// set before calling.
    /// </summary>
    public void AddCustomerSignature(byte[] signatureBytes, InspectionRecord inspectionRecord)
    {
      DeleteSignature(inspectionRecord);
      var media = new ImageServerMedia(signatureBytes)
      {
        OwnerId = inspectionRecord.Id,
        Priority = 0
      };
      DatabaseService.InsertOrReplace(media);
    }

    public async Task<InspectionForm> GetInspectionFormByInspectionPoint(InspectionPoint inspectionPoint)
    {
      return await Task.Run(() =>
      {
        // Walks from point to zone to form through the ParentId joins to find the form that holds
        // the point. A null point or no match gives null.
        var result = DatabaseService.Query<InspectionForm>("select if.* from DVSC_InspectionForm if " +
                                                           "inner join DVSC_Zone z on if.Id = z.ParentId " +
                                                           "inner join DVSC_InspectionPoint ip on z.Id = ip.ParentId " +
                                                           "where ip.id = ?",
          inspectionPoint?.Id).FirstOrDefault();
        return result;
      }).ConfigureAwait(false);
    }

    public async Task<IEnumerable<LastInspectionRecord>> GetAllLastInspectionRecords()
    {
      return await Task.Run(() =>
      {
        // Returns every last-inspection record row, without its form.
        return DatabaseService.Query<LastInspectionRecord>("select * from DVSC_LastInspectionRecord");
      }).ConfigureAwait(false);
    }

    /// <summary>
    /// A non-empty filter is spliced in after "where", so it must be a full SQL condition on
    /// DVSC_LastInspectionRecord. Results run from the newest LastInspectionEndTime first, and a
    /// null or empty filter returns all rows.
    /// </summary>
    public List<LastInspectionRecord> GetLastInspectionRecordForSummary(string filter)
    {
      var additionalFilter = !string.IsNullOrEmpty(filter) ? $" where {filter} " : string.Empty;
      var query = $"select * from DVSC_LastInspectionRecord {additionalFilter} Order By LastInspectionEndTime DESC";
      return DatabaseService.Query<LastInspectionRecord>(query);
    }

    public async Task<IEnumerable<LastInspectionRecord>> GetLastInspectionRecords(bool isLocal)
    {
      return await Task.Run(() =>
      {
        // isLocal is bound as a parameter against the IsLocal column.
        return DatabaseService.Query<LastInspectionRecord>("select * from DVSC_LastInspectionRecord where IsLocal = ?", isLocal);
      }).ConfigureAwait(false);
    }

    /// <summary>
    /// Expects lastInspectionRecord.InspectionForm with its zones already loaded, since
    /// DeleteInspectionFormAndChildren deletes by those zone Ids. The record row is deleted after
    /// its form tree.
    /// </summary>
    public async Task DeleteLastInspectionRecord(LastInspectionRecord lastInspectionRecord)
    {
      await Task.Run(async () =>
      {
        await DeleteInspectionFormAndChildren(lastInspectionRecord.InspectionForm);
        DatabaseService.Delete(lastInspectionRecord);
      }).ConfigureAwait(false);
    }

    /// <summary>
    /// First finds the asset id of the form that holds the current point. It then searches saved
    /// last-inspection records with the same IsLocal flag for a point of that asset with the same
    /// InspectionPointID. If the current form isn't found, AssetId binds null and nothing matches;
    /// with several matches, the first row returned wins.
    /// </summary>
    public InspectionPoint GetPreviousAssetInspectionPoint(InspectionPoint current, bool local = false)
    {
      var currentForm = DatabaseService.Query<InspectionForm>("select if.* from DVSC_InspectionForm if " +
                                                              "inner join DVSC_Zone z on if.Id = z.ParentId " +
                                                              "inner join DVSC_InspectionPoint ip on z.Id = ip.ParentId " +
                                                              "where ip.id = ?",
          current.Id)
        .FirstOrDefault();
      var previousPoint = DatabaseService.Query<InspectionPoint>("select ip.* from DVSC_LastInspectionRecord lir " +
                                                                 "inner join DVSC_InspectionForm if on lir.Id = if.ParentId " +
                                                                 "inner join DVSC_Zone z on if.Id = z.ParentId " +
                                                                 "inner join DVSC_InspectionPoint ip on z.Id = ip.ParentId " +
                                                                 "where ip.InspectionPointID = ? and if.AssetId = ? and lir.IsLocal = ?;",
        current.InspectionPointID, currentForm?.AssetId, local).FirstOrDefault();
      return previousPoint;
    }
    
    /// <summary>
    /// Uses the same asset lookup as GetPreviousAssetInspectionPoint but returns the
    /// last-inspection form itself, without filtering on IsLocal. A null point or an unknown form
    /// yields null.
    /// </summary>
    public InspectionForm GetPreviousAssetFromCurrentAssetId(InspectionPoint currentInspectionPoint)
    {
      var currentForm = DatabaseService.Query<InspectionForm>("select if.* from DVSC_InspectionForm if " +
                                                              "inner join DVSC_Zone z on if.Id = z.ParentId " +
                                                              "inner join DVSC_InspectionPoint ip on z.Id = ip.ParentId " +
                                                              "where ip.id = ?",currentInspectionPoint?.Id)
        .FirstOrDefault();
      var previousForm = DatabaseService.Query<InspectionForm>("select if.* from DVSC_LastInspectionRecord lif " +
                                                                 "inner join DVSC_InspectionForm if on lif.Id = if.ParentId " +
                                                                 "where if.AssetId = ?;",
        currentForm?.AssetId).FirstOrDefault();
      return previousForm;
    }
    
  }
}
