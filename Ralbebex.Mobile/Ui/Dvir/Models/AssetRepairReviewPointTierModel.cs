/*
 * Tier model for one reviewable inspection point in the repair review. Its display state is
 * derived on each read from the point's CurrentPointStatus string and from InspectionService and
 * AssetStateUtil queries. ToggleDefectState moves the point to its next status and persists it. It
 * then recomputes and persists the asset's complete review record, hands that record to the
 * optional validation callback, and raises change notifications.
 */
using System;

using Xamarin.Forms;

using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;

using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.Dvir.Model.Enums;

namespace Ralbebex.Mobile.Ui.Dvir.Models
{
    public class AssetRepairReviewPointTierModel : DvscTierModelBase
    {
        public AssetRepairReviewPointTierModel(ReviewableInspectionPoint inspectionPoint, Action<ReviewableRecord> validateAction = null)
        {
            Point                = inspectionPoint;
            ValidateReviewablePoints = validateAction;
        }

        #region Data

        public int GroupIndex { get; set; }

        public ReviewableInspectionPoint Point { get; set; }

        public override object DataObj
        {
            get { return Point; }
        }

        public override string TierId
        {
            get { return Point.Id.ToString(); }
        }

        Action<ReviewableRecord> ValidateReviewablePoints { get; set; }
        #endregion

        #region Properties

        /// <summary>
        /// Parsed from the stored string on every read, so it always reflects the latest status
        /// written by ToggleDefectState.
        /// </summary>
        public ModelEnums.DefectState CurrentStatus { get { return EnumUtil.ToEnum<ModelEnums.DefectState>(Point.CurrentPointStatus); } }

        public bool HasNotes { get { return !string.IsNullOrEmpty(Point.PreviousDriverNotes) || !string.IsNullOrEmpty(Point.MechanicNotes); } }

        public string Name { get; set; }


        public string PreviousDefectStateImage { get { return AssetStateUtil.ReviewPointPreviousDefectImage(Point); } }

        public bool WasCritical { get { return InspectionService.WasReviewPointCritical(Point); } }

        public bool IsPointFixed { get { return InspectionService.IsReviewPointFixed(Point); } }

        public string RepairState { get; set; }

        public bool IsCritical { get { return (CurrentStatus == ModelEnums.DefectState.Critical); } }

        public string NotesImage { get { return "note.png"; } }

        public Command ShowDefectRecordCommand { get; set; }

        /// <summary>
        /// The current-state image is shown only for a point that was critical and is now reported
        /// fixed.
        /// </summary>
        public bool IsCurentDefectStateVisible { get { return (WasCritical && IsPointFixed); } }
        public string CurrentDefectStateImage { get { return AssetStateUtil.ReviewPointDefectStateImage(Point); } }

        #endregion


        #region Actions

        public Command ToggleDefectStateCommand { get; set; }

        public void ShowDefectRecord()
        {
            Resolver.Resolve<IDvscUiService>().NavigateToRepairDefectRecordView(Point);
        }

        public void ToggleDefectState()
        {
            // AssetStateUtil maps the current status to the next one. The result is stored back as
            // its enum name string, which CurrentStatus parses on the next read.
            Point.CurrentPointStatus = AssetStateUtil.SetReviewablePointCurrentStatus(CurrentStatus).ToString();
            DatabaseService.Update(Point);

            // The complete record is fetched after the point update, so its temporary status is
            // computed from the point's new status. That record is then saved and passed to the
            // callback.
            var reviewRecord = AssetStateUtil.UpdateReviewableAssetTemporaryStatus(InspectionService.GetCompleteAssetReviewRecord());
            DatabaseService.Update(reviewRecord);
            ValidateReviewablePoints?.Invoke(reviewRecord);

            // This method raises notifications for only these two bindings.
            OnPropertyChanged("CurrentDefectStateImage");
            OnPropertyChanged("IsCritical");
        }

        #endregion
    }
}
