/*
 * Declares operations that set and read the active state and defect state of assets on inspection
 * forms and reviewable records, either for one form or for a list of them.
 */
using System.Collections.Generic;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Models;

namespace Ralbebex.Mobile.Dvir.Interfaces
{
    public interface IAssetStateService
    {
        List<InspectionForm> SetInspectionFormsActiveAssetState(List<InspectionForm> inspectionForms, bool activeAsset);
        InspectionForm SetInspectionFormActiveAssetState(InspectionForm inspectionForm, bool activeAsset);
        ReviewableRecord SetReviewableAssetFinalStatus(ReviewableRecord record);
        bool HasReviewablePointAnyDefect(ReviewableRecord record);
        ModelEnums.AssetState GetAssetDefectState(InspectionForm form);
        InspectionForm UpdateAssetState(ModelEnums.InspectionType inspectionType, InspectionForm inspectionForm);
        void SetActiveTemplateState(List<InspectionForm> inspectionForms);
    }
}
