/*
 * Tier model for one asset line in a summary, wrapping an InspectionForm. Icon, key and state
 * image are computed through AssetStateUtil on each read, so they follow changes to the form, but
 * this class raises no change notifications for them.
 */
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Dvir.Model.Enums;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Ui.Dvir.Models
{
    #region AssetSummaryModel

    public class AssetSummaryModel : DvscTierModelBase
    {
        public AssetSummaryModel(InspectionForm inspectionForm)
        {
            InspectionForm = inspectionForm;
        }

        #region Data

        public InspectionForm InspectionForm { get; set; }

        public override object DataObj
        {
            get { return InspectionForm; }
        }

        /// <summary>
        /// The tier id uses AssetId while the displayed key is AssetKey, two separate form fields.
        /// </summary>
        public override string TierId
        {
            get { return InspectionForm.AssetId; }
        }
        #endregion

        #region Properties

        public string AssetIcon { get { return AssetStateUtil.AssetTypeImage(InspectionForm.AssetType); } }

        public string AssetKey { get { return InspectionForm.AssetKey; } }

        public string AssetStateImage { get { return AssetStateUtil.AssetStateImage(InspectionForm); } }
        #endregion

    }

    #endregion
}
