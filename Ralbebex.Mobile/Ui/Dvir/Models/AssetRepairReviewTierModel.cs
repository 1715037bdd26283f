/*
 * Tier model for one asset in the repair review, built from a ReviewableRecord. It holds the child
 * point models in Points, which this class creates empty and does not fill. Icon, key and state
 * image are derived from the record on each read. Heading visibility comes from the record's
 * points and from InspectionService.
 */
using System.Linq;
using System.Text;
using System.Windows.Input;

using Xamarin.Forms;

using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Collections;

using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.Dvir.Model.Models;

namespace Ralbebex.Mobile.Ui.Dvir.Models
{
    public class AssetRepairReviewTierModel : DvscTierModelBase
    {
        public AssetRepairReviewTierModel(ReviewableRecord record)
        {
            ReviewRecord = record;
        }

        /// <summary>
        /// Get-only, so the collection instance stays fixed for the model's life and callers fill
        /// it in place.
        /// </summary>
        public CustomObservableCollection<AssetRepairReviewPointTierModel> Points { get; } = new CustomObservableCollection<AssetRepairReviewPointTierModel>();


        ReviewableRecord ReviewRecord { get; set; }

        public override object DataObj
        {
            get { return ReviewRecord; }
        }

        public override string TierId
        {
            get { return ReviewRecord.AssetKey; }
        }

        #region Properties

        public string AssetIcon { get { return AssetStateUtil.AssetTypeImage(ReviewRecord.AssetType); } }
        public string AssetKey { get { return ReviewRecord.AssetKey; } }

        public string AssetStateImage { get { return AssetStateUtil.ReviewAssetStateImage(ReviewRecord); } }

        public string LastCheckedInfo { get; set; }
        public string Notice { get; set; }

        /// <summary>
        /// Gives false when the record or its point list is null, or when IsReviewPointVisible
        /// accepts no point.
        /// </summary>
        public bool IsPreviousHeadingVisible { get { return ReviewRecord?.ReviewablePoints?.Any(point => AssetStateUtil.IsReviewPointVisible(point)) ?? false; } }
        public string PreviousHeading { get { return Localization.GetString("Common_Previous"); } }

        /// <summary>
        /// Comes from InspectionService.HasAnyPointFixed rather than from ReviewRecord's own
        /// points.
        /// </summary>
        public bool IsCurrentHeadingVisible { get { return InspectionService.HasAnyPointFixed(); } }
        public string CurrentHeading { get { return Localization.GetString("Common_Current"); } }


        public AssetRepairReviewPointTierModel SelectedItem { get; set; }
        public ICommand SelectedCommand { get; set; }

        #endregion
    }
}
