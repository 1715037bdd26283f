/*
 * Read-only summary row for one inspection point inside an AssetSafetyCheckModal. It keeps a
 * reference to that parent, so Siblings can return the parent's point list. Its image and repair
 * tag are derived from the point's cumulative and current defect states. Services are resolved
 * from the container on each access.
 */
using System.Collections.Generic;
using System.Text;

using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Dvir.Model.Enums;

using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Ui.Dvir.Helpers;

namespace Ralbebex.Mobile.Ui.Dvir.Models
{
    public class InspectionPointSummaryModel
    {
        #region ctor

        public InspectionPointSummaryModel(AssetSafetyCheckModal parent, InspectionPoint point)
        {
            Parent = parent;
            InspectionPoint = point;
        }

        #endregion


        #region Services

        ILocalizationService Localization
        {
            get { return Resolver.Resolve<ILocalizationService>(); }
        }

        AssetStateUtil AssetStateUtil
        {
            get { return Resolver.Resolve<AssetStateUtil>(); }
        }


        public IInspectionService InspectionService
        {
            get { return Resolver.Resolve<IInspectionService>(); }
        }

        #endregion Services


        #region Data

        public AssetSafetyCheckModal Parent { get; set; }
        /// <summary>
        /// This is the parent's whole collection, so it includes this item as well.
        /// </summary>
        public IEnumerable<InspectionPointSummaryModel> Siblings { get { return Parent.InspectionPoints; } }


        public InspectionPoint InspectionPoint { get; set; }

        #endregion

        #region Properties

        public string InspectionPointName { get { return InspectionPoint.Name; } }

        /// <summary>
        /// Driven by CumulativeDefectState, while PointRepairTag reads the current state.
        /// </summary>
        public string CumulativeDefectStateImage { get { return AssetStateUtil.GetDefectStateImage(InspectionPoint.CumulativeDefectState); } }

        /// <summary>
        /// A Critical current state reads as not repaired. Every other current state, NotChecked
        /// included, reads as repaired.
        /// </summary>
        public string PointRepairTag
        {
            get
            {
                return (EnumUtil.ToEnum<ModelEnums.DefectState>(InspectionPoint.CurrentInspectionPointState) == ModelEnums.DefectState.Critical) ?
                    Localization.GetString("VehicleSafetyCheckSummaryView_NotRepairedPoints") :
                    Localization.GetString("VehicleSafetyCheckSummaryView_RepairedPoints");
            }
        }

        /// <summary>
        /// Shown only when the cumulative state is Critical, so the tag then tells whether that
        /// defect is still critical now.
        /// </summary>
        public bool IsPointRepairTagVisible { get { return InspectionPoint.CumulativeDefectState == ModelEnums.DefectState.Critical; } }

        #endregion
    }
}
