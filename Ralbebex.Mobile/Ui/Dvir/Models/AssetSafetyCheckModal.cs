/*
 * Summary model for one past inspection of an asset, wrapping a LastInspectionRecord and its
 * InspectionForm. It holds InspectionPointSummaryModel children, and each child refers back to
 * this object as its Parent. The state image, notice visibility and last-checked label are derived
 * from the record. Localization and AssetStateUtil are resolved from the container on each access
 * rather than stored.
 */
using System;
using System.Text;

using Xamarin.Forms;

using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Dvir.Interfaces;

using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.Collections;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Interfaces;

using Ralbebex.Mobile.Ui.Dvir.Utils;
using Ralbebex.Mobile.Ui.Dvir.Helpers;

namespace Ralbebex.Mobile.Ui.Dvir.Models
{
    public class AssetSafetyCheckModal
    {
        #region ctor

        public AssetSafetyCheckModal(LastInspectionRecord record)
        {
            InspectionRecord = record;
            // A command that does nothing, so a bound view has a non-null command until a caller
            // assigns another.
            ShowInspectionPointDefectRecordCommand = new Command(() => { return; });

        }

        #endregion


        #region Services

        ILocalizationService Localization
        {
            get { return Resolver.Resolve<ILocalizationService>(); }
        }

        /// <summary>
        /// InspectionRecord must be set before AssetStateImage or anything else that reads the form
        /// is used.
        /// </summary>
        InspectionForm InspectionForm
        {
            get { return InspectionRecord.InspectionForm; }
        }

        AssetStateUtil AssetStateUtil
        {
            get { return Resolver.Resolve<AssetStateUtil>(); }
        }

        #endregion Services


        #region Data

        public LastInspectionRecord InspectionRecord { get; set; }

        public CustomObservableCollection<InspectionPointSummaryModel> InspectionPoints { get; } = new CustomObservableCollection<InspectionPointSummaryModel>();
        public InspectionPointSummaryModel SelectedItem { get; set; }

        #endregion


        #region Properties

        /// <summary>
        /// Position of this check in its list. LastCheckedInfo tells the formatter whether it is
        /// above zero.
        /// </summary>
        public int Index { get; set; }

        public bool NeedNotice { get; set; }


        /// <summary>
        /// The notice appears only when it is requested and there is at least one point to show.
        /// </summary>
        public bool IsNoticeVisible { get { return NeedNotice && InspectionPoints.Count > 0; } }

        public string AssetStateImage { get { return AssetStateUtil.AssetStateImage(InspectionForm); } }

        public string Notice { get { return Localization.GetString("VehicleSafetyCheckSummaryView_CheckPointsNotice"); } }

        
        #endregion Properties


        #region Actions

        public Command ShowInspectionPointDefectRecordCommand { get; set; }

        #endregion Actions


        public string LastCheckedInfo
        {
            get
            {
                DateTime inspectionEndTime;

                // The TryParse result is not checked. A null or unparsable end time leaves
                // inspectionEndTime at DateTime.MinValue, and the label is still built from it.
                DateTime.TryParse(InspectionRecord.LastInspectionEndTime, out inspectionEndTime);
                string driverName = InspectionRecord.LastReportedDriver;
                return DVSCFormatter.LastCheckAssetInfoLabel(inspectionEndTime, driverName, true, (Index > 0));
            }
        }

    }
}
