using System;
using System.Collections.Generic;
using System.Linq;
using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Models;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using Unity;
using Unity.Lifetime;
using static Ralbebex.Mobile.Dvir.Model.Enums.ModelEnums;

namespace Ralbebex.Mobile.Dvir.Services
{
    public class AssetStateService : IAssetStateService
    {
        [Dependency]
        public IUnityContainer Container { get; set; }
        
        [Dependency]
        public ILoggerService Logger { get; set; }

        /// <summary>
        /// Method that sets a list of inspection forms with an active asset state to true or false
        /// </summary>
        /// <param name="inspectionForms">List of inspection forms</param>
        /// <param name="activeAsset">Active asset state to merge into every inspection forms</param>
        /// <returns>Updated list of inspection forms</returns>
        public List<InspectionForm> SetInspectionFormsActiveAssetState(List<InspectionForm> inspectionForms, bool activeAsset)
        {
            // The list is changed in place and the same instance is returned; a null list throws.
            inspectionForms.ForEach(f => f.ActiveAsset = activeAsset);
            return inspectionForms;
        }

        /// <summary>
        /// Method that sets a template inspections forms with the correct state values
        /// </summary>
        /// <param name="inspectionForms">List of template inspection forms</param>
        public void SetActiveTemplateState(List<InspectionForm> inspectionForms)
        {
            // Templates are marked active and in transition together, so all three flags are set
            // as one unit for every form.
            inspectionForms.ForEach(f =>
            {
                f.ActiveAsset = true;
                f.IsInTransition = true;
                f.IsTemplate = true;
            });
        }

        /// <summary>
        /// Method that sets an inspection form with an active asset state to true or false
        /// </summary>
        /// <param name="inspectionForm">Inspection form</param>
        /// <param name="activeAsset">Active asset state</param>
        /// <returns>Updated inspection form</returns>
        public InspectionForm SetInspectionFormActiveAssetState(InspectionForm inspectionForm, bool activeAsset)
        {
            // The form is changed in place and the same instance is returned; a null form throws.
            inspectionForm.ActiveAsset = activeAsset;
            return inspectionForm;
        }

        /// <summary>
        /// Method used to update the Asset state by evaluating the defect state and the inspection type of the actual Asset
        /// </summary>
        /// <param name="inspectionType">Inspection type of the actual asset</param>
        /// <param name="inspectionForm">Actual inspection form of the asset</param>
        /// <returns>Inspection form with an updated AssetState</returns>
        public InspectionForm UpdateAssetState(InspectionType inspectionType, InspectionForm inspectionForm)
        {
            if (inspectionForm == null)
            {
                return null;
            }

            // Enum.Parse throws when AssetState is null, empty or not an AssetState name, so the
            // form must carry a valid name before this call.
            var assetState = (AssetState) Enum.Parse(typeof(AssetState), inspectionForm.AssetState);

            // For an out of service inspection, every defect state except OutOfService collapses
            // to DefectCorrected. For example, WarningOutOfService becomes DefectCorrected.
            if (inspectionType == InspectionType.OutOfService)
            {
                switch (assetState)
                {
                    case AssetState.DriverDefectCorrected:
                    case AssetState.WarningOutOfService:
                    case AssetState.DefectCorrected:
                    case AssetState.DriverOutOfService:
                        inspectionForm.AssetState = AssetState.DefectCorrected.ToString();
                        break;
                    case AssetState.OutOfService:
                        inspectionForm.AssetState = AssetState.OutOfService.ToString();
                        break;
                }

                return inspectionForm;
            }

            // For any other inspection type the same states collapse to WarningOutOfService
            // instead, so a DefectCorrected form is raised back to a warning. States not listed
            // keep their current value.
            switch (assetState)
            {
                case AssetState.DriverDefectCorrected:
                case AssetState.WarningOutOfService:
                case AssetState.DefectCorrected:
                case AssetState.DriverOutOfService:
                    inspectionForm.AssetState = AssetState.WarningOutOfService.ToString();
                    break;
                case AssetState.OutOfService:
                    inspectionForm.AssetState = AssetState.OutOfService.ToString();
                    break;
            }

            return inspectionForm;
        }

        /// <summary>
        /// Method used to merge the final status with the asset status in order to save a standard record.
        /// </summary>
        /// <param name="record">The actual ReviewableRecord</param>
        /// <returns>The record with either final status values (OutOfService) or defect corrected status values (Defect Corrected) or the initial values.</returns>
        public ReviewableRecord SetReviewableAssetFinalStatus(ReviewableRecord record)
        {
            // A null record matches no case and is returned as null; any status not listed here
            // leaves the record unchanged.
            switch (record?.TemporaryAssetStatus)
            {
                case AssetState.DriverDefectCorrected:
                case AssetState.DefectCorrected:
                    record.InspectionType = InspectionType.DriverPreTrip;
                    record.AssetStatus = AssetState.DefectCorrected;
                    break;
                case AssetState.DriverOutOfService:
                    record.InspectionType = InspectionType.DriverPreTrip;
                    record.AssetStatus = AssetState.DefectCorrected;
                    break;
                case AssetState.OutOfService:
                    // A driver-reported out of service that a reviewer confirms keeps the driver
                    // pre-trip inspection type; any other prior status keeps its inspection type.
                    if (record.AssetStatus == AssetState.DriverOutOfService)
                    {
                        record.InspectionType = InspectionType.DriverPreTrip;
                    }

                    record.AssetStatus = AssetState.OutOfService;
                    break;
            }

            return record;
        }

        /// <summary>
        /// Checks if any inspection points found within this reviewable asset
        /// has a status type of critical.
        /// </summary>
        /// <param name="record">The Reviewable record to check</param>
        /// <returns>True if found, false otherwise</returns>
        public bool HasReviewablePointAnyDefect(ReviewableRecord record)
        {
            // Point statuses that do not parse fall back to DefectState.Undefined and so never
            // count as critical; a null record or point list gives false.
            return record?.ReviewablePoints?.Any(p => EnumUtil.ToEnum(p.CurrentPointStatus, DefectState.Undefined) == DefectState.Critical) == true;
        }

        /// <summary>
        /// Method that gets an inspection form as a parameters, checks if a point is in a defect state of critical,
        /// and returns a boolean depending on the results.
        /// </summary>
        /// <param name="form">The inspection form</param>
        /// <returns>True of False</returns>
        public bool HasCriticalDefect(InspectionForm form)
        {
            // Getting the critical enum string value
            var critical = DefectState.Critical.ToString();

            // Filtering the inspection points
            var points = form?.ListZones?.Zones?.SelectMany(z => z.ListInspectionPoints.InspectionPoints)?
                .Where(p => p.CurrentInspectionPointState == critical);

            // Null means the form, its zone list or its zones were missing; that counts as no
            // critical defect.
            return points != null && points.Any();
        }

        /// <summary>
        /// Method that evaluates the inspection form points, looks for any inspection point with a defect state equal
        /// to critical, and returns the matching asset defect state.
        /// </summary>
        /// <param name="form">The inspection form</param>
        /// <returns>
        /// AssetState.OutOfService when a critical defect is found, AssetState.WarningOutOfService otherwise,
        /// AssetState.UnDefined when no form is given
        /// </returns>
        public AssetState GetAssetDefectState(InspectionForm form)
        {
            if (form == null)
            {
                return AssetState.UnDefined;
            }

            // A form with no critical point, including a form with no points, is still a warning
            // rather than a clean state.
            return HasCriticalDefect(form) ? AssetState.OutOfService : AssetState.WarningOutOfService;
        }
    }
}
