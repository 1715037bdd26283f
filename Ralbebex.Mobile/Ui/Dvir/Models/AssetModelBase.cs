/*
 * Presents one InspectionForm as a tier model. Each property (TierId, AssetKey, AssetId, kind,
 * icon) is read from the wrapped form on every access and nothing is cached. TierId and AssetKey
 * return the same value.
 */
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Models;
using GARVEVEX.Foundation.Core.Extensions;

namespace Ralbebex.Mobile.Ui.Dvir.Models
{
    public class AssetModelBase : DvscTierModelBase
    {
        public InspectionForm InspectionForm { get; }

        public override object DataObj => InspectionForm;

        public override string TierId => InspectionForm.AssetKey;

        public string AssetId => InspectionForm.AssetId;

        public ModelEnums.AssetTypeEnum AssetType => InspectionForm.AssetKind;

        public string AssetKey => InspectionForm.AssetKey;

        public string AssetIcon => AssetStateUtil.AssetTypeImage(InspectionForm.AssetType);

        public AssetModelBase(InspectionForm inspectionForm)
        {
            InspectionForm = inspectionForm;
        }
    }
}
