/*
 * Tier model that exposes one inspection form's odometer reading for editing, along with the asset
 * key and icon. The constructor seeds Odometer from the form through the
 * GetValidOrDefaultOdometerValue extension. After that, every assignment to Odometer calls the
 * optional validation callback. The edited text is held only in this model and is not written back
 * to the form here.
 */
using System;
using System.Text;

using Xamarin.Forms;

using Ralbebex.Mobile.Ui.Dvir.Helpers;
using Ralbebex.Mobile.Ui.Dvir.Extensions;

using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Dvir.Interfaces;


namespace Ralbebex.Mobile.Ui.Dvir.Models
{
    public class AssetOdometerModel : DvscTierModelBase
    {
        public AssetOdometerModel(InspectionForm inspectionForm, Action validateAction = null)
        {
            InspectionForm = inspectionForm;
            // This goes through the property setter before ValidateOdometerAction is stored on the
            // next line, so the callback cannot fire for this initial value.
            Odometer = this.GetValidOrDefaultOdometerValue(InspectionForm.Odometer);
            ValidateOdometerAction = validateAction;
        }

        #region Data

        public InspectionForm InspectionForm { get; set; }

        public override object DataObj
        {
            get { return InspectionForm; }
        }

        public override string TierId
        {
            get { return InspectionForm.AssetId; }
        }

        Action ValidateOdometerAction { get; set; }
        #endregion

        #region Properties
        public string AssetKey { get { return InspectionForm.AssetKey; } }
        public string AssetIcon { get { return AssetStateUtil.AssetTypeImage(InspectionForm.AssetType); } }

        public string OdometerImage { get { return "dashboard.png"; } }
        public string OdometerPlaceholder { get { return Localization.GetString("Common_OdometerPlaceHolder"); } }

        string odometer;
        public string Odometer
        {
            get
            {
                return odometer;
            }
            set
            {
                odometer = value;
                // Runs on every set, even when the value is unchanged. Without a callback the text
                // is simply stored.
                ValidateOdometerAction?.Invoke();
            }
        }

        #endregion
    }
}
