/*
 * Asset summary model built on AssetModelBase from an InspectionForm that adds a list of
 * AssetSafetyCheckModal items.
 */
using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Models;
using GARVEVEX.Foundation.Core.Collections;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Ui.Dvir.Utils;
using Xamarin.Forms;
using Ralbebex.Mobile.Ui.Dvir.Helpers;

namespace Ralbebex.Mobile.Ui.Dvir.Models
{
    public class AssetSummaryModal : AssetModelBase
    {

        public AssetSummaryModal(InspectionForm inspectionForm)
            :base(inspectionForm)
        {
            
        }


        /// <summary>
        /// Get-only and created empty, so callers add safety-check models in place.
        /// </summary>
        public CustomObservableCollection<AssetSafetyCheckModal> AssetSafetyCheckModels { get; } = new CustomObservableCollection<AssetSafetyCheckModal>();

    }
}
