/*
 * Wraps one InspectionForm as a selectable asset row. It exposes the form's identity and name, an
 * asset icon, arrow images and commands that the owner assigns after construction.
 */
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Ui.Dvir.Helpers;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Dvir.Models
{
    public class SelectedAssetModel : DvscTierModelBase
    {
        public InspectionForm InspectionForm { get; set; }
        public SelectedAssetModel(InspectionForm inspectionForm)
        {
            InspectionForm = inspectionForm;
        }

        public override object DataObj => InspectionForm;
        /// <summary>
        /// Every property reads straight from InspectionForm, so a null form makes these getters
        /// throw.
        /// </summary>
        public override string TierId => InspectionForm.AssetId;
        public ModelEnums.AssetTypeEnum AssetType => InspectionForm.AssetKind;
        public string AssetKey => InspectionForm.AssetKey;
        public string AssetName => InspectionForm.AssetName;
        public string AssetIcon => AssetStateUtil.AssetTypeImage(InspectionForm.AssetType);
        public string DeleteAssetImage => "delete.png";

        /// <summary>
        /// Tractors get no arrow images, while trailers, dollies and other kinds show the inactive
        /// up and down arrows.
        /// </summary>
        public string UpImage => AssetType != ModelEnums.AssetTypeEnum.Tractor ? "up_inactive.png" : string.Empty;

        public string DownImage => AssetType != ModelEnums.AssetTypeEnum.Tractor ? "down_inactive.png" : string.Empty;

        /// <summary>
        /// The commands are not set here and stay null until the owner assigns them.
        /// </summary>
        public Command<SelectedAssetModel> MoveUpCommand { get; set; }

        public Command<SelectedAssetModel> MoveDownCommand { get; set; }

        public Command<string> DeleteAssetCommand { get; set; }

    }
}
