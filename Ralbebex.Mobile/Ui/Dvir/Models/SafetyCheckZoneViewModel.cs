/*
 * View model for one zone of a safety check. It holds the zone's inspection points, the odometer
 * on the first zone, and a zone visit id when the zone enables one. Setting OdometerText or
 * ZoneVisitId validates the value and, when it applies and passes, writes it straight to the
 * database. Each point model gets ValidatePointEntries as its callback, so toggling a point reruns
 * the completeness and notes checks. Validate checks the odometer, visit id and completeness in
 * that order, stops at the first failure, and saves the asset state only when all pass.
 */
using System.Linq;

using Ralbebex.Mobile.Ui.Dvir.Helpers;
using Ralbebex.Mobile.Ui.Dvir.Extensions;

using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Models;

using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.Persistence.Dvir.Interfaces;

using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Extensions;

using GARVEVEX.Foundation.Core.Collections;
using System.Threading.Tasks;

namespace Ralbebex.Mobile.Ui.Dvir.Models
{
    public class SafetyCheckZoneViewModel : Ui.Core.XViewModelBase
    {
        #region Services

        public IInspectionService InspectionService { get; } = Resolver.Resolve<IInspectionService>();
        public IDvirDatabaseService DatabaseService { get; } = Resolver.Resolve<IDvirDatabaseService>();
        protected AssetStateUtil AssetStateUtil { get; } = new AssetStateUtil();

        #endregion

        /// <summary>
        /// The first flag makes this the zone that shows and saves the odometer.
        /// </summary>
        public SafetyCheckZoneViewModel(InspectionForm inspectionForm, Zone zone, System.Collections.Generic.IEnumerable<InspectionPointModel> points, bool first=false)
        {
            InspectionForm = inspectionForm;
            Zone           = zone;
            IsFirstZone = first;

            // Replaces the initializer's empty collection. A get-only property can be assigned
            // only here in the constructor.
            InspectionPoints = new CustomObservableCollection<InspectionPointModel>(points);
            // Each point is wired back to this zone, so a toggle or a defect-record visit reruns
            // ValidatePointEntries.
            InspectionPoints?.ForEach(p => p.ValidateInspectionPoints = ValidatePointEntries);

            // Computed once here. It has no setter, so later state changes do not update it.
            HasPreviousState = InspectionPoints.Any(ip=>ip.PreviousState != ModelEnums.DefectState.NotChecked);

            // Both calls go through the property setters, so they validate and may save during
            // construction. They come last because they need InspectionForm, Zone and IsFirstZone
            // already set.
            PopulateOdometerText();
            PopulateZoneVisitIdText();
        }

        #region Properties

        public InspectionForm InspectionForm { get; set; }

        public Zone Zone { get; set; }

        public string AssetKey { get { return InspectionForm.AssetKey; } }

        public bool IsFirstZone { get; set; }
        public bool IsOdometerFieldVisible { get { return IsFirstZone; } }
        public string OdometerImage { get { return "dashboard.png"; } }
        public string OdometerPlaceholder { get { return Localization.GetString("Common_OdometerPlaceHolder"); } }

        string _odometerText;
        public string OdometerText
        {
            get { return _odometerText; }
            set
            {
                _odometerText = value;
                ValidateOdometer();
            }
        }

        public string ZoneVisitIdLabel { get { return "Common_ZoneVisitIdTitle"; } }
        string _zoneVisitId;
        public string ZoneVisitId
        {
            get { return _zoneVisitId; }
            set
            {
                _zoneVisitId = value;
                ValidateZoneVisitId();
            }
        }
        public bool IsZoneVisitIdEntryVisible { get { return Zone.IsZoneVisitIdEnabled; } }
        public string ZoneVisitIdPlaceholder { get { return "Common_ZoneVisitIdPlaceHolder"; } }

        public CustomObservableCollection<InspectionPointModel> InspectionPoints { get; } =
            new CustomObservableCollection<InspectionPointModel>();

        public string PreviousHeading { get { return Localization.GetString("Common_Previous"); } }
        public string CurrentHeading { get { return Localization.GetString("Common_Current"); } }

        public bool HasPreviousState { get; }

        #endregion


        #region Data

        public ModelEnums.AssetState CurrentAssetState
        {
            get { return AssetStateUtil.GetAssetState(InspectionForm); }
        }


        public string ScanImage { get { return "Scan.png"; } }

        #endregion


        #region Methods

        void PopulateOdometerText()
        {
            // On the first zone, the setter writes this value back to the form through
            // SaveOdometer when the extension's check passes.
            OdometerText = this.GetValidOrDefaultOdometerValue(InspectionForm.Odometer);
        }

        void PopulateZoneVisitIdText()
        {
            // An empty stored id leaves ZoneVisitId null and skips its setter, so no visit-id
            // error is raised while the zone is being built.
            if (!string.IsNullOrEmpty(Zone.ZoneVisitId))
            {
                ZoneVisitId = Zone.ZoneVisitId;
            }
        }


        bool SaveAssetState()
        {
            InspectionForm.AssetState = CurrentAssetState.ToString();
            // Update returns a count, and any count above zero is treated as saved.
            return DatabaseService.Update(InspectionForm) > 0;
        }

        public bool SaveOdometer()
        {
            InspectionForm.Odometer = OdometerText;
            return DatabaseService.Update(InspectionForm) > 0;
        }

        bool ValidateOdometer()
        {
            // Only the first zone checks and saves the odometer, and other zones pass. Because &&
            // short-circuits, the save runs only after the extension's check succeeds.
            return (IsOdometerFieldVisible) ? this.ValidateOdometer(OdometerText) && SaveOdometer() : true;
        }


        bool SaveZoneVisitId()
        {
            // Finds the form's own zone entry with this zone's Id whose ParentId is the form's Id,
            // and updates that entry rather than Zone.
            Zone tmp = InspectionForm.ListZones.Zones.Where(z => z.Id == Zone.Id && z.ParentId == InspectionForm.Id).FirstOrDefault();
            tmp.ZoneVisitId = ZoneVisitId; 
            return DatabaseService.Update(tmp) > 0;
        }

        bool ValidateZoneVisitId()
        {
            // Passes when the entry is hidden. Otherwise it needs a non-empty id and a successful
            // save, and the key is the message on failure.
            return Validate(!IsZoneVisitIdEntryVisible || (!string.IsNullOrEmpty(ZoneVisitId) && SaveZoneVisitId()),"Common_EnterZoneVisitId");
        }

        public bool ValidateAllPointsAreCompleted(System.Collections.Generic.IEnumerable<InspectionPointModel> points)
        {
            // With 5 points of which 2 are NotChecked, failedCount is 2 and the message is
            // formatted with 3 and 5. Any NotChecked point fails the check. An empty list passes
            // with 0 and 0.
            int failedCount = points.Count(point => point.CurrentState == ModelEnums.DefectState.NotChecked);
            int pointCount  = points.Count();

            return Validate(failedCount == 0, Localization.Format("InspectionPoint_CompleteAllSafetyChecks", pointCount - failedCount, pointCount));
        }

        public async Task<bool> HasOdodmeterLow()
        {
            var inspectionRecord    = InspectionService.GetCurrentInspectionRecord();

            // The flag is whether the current record's type differs from the enum default. The
            // records returned are checked by DVSCValidation against the typed odometer text and
            // the asset key.
            var lastInspectionInfos = await InspectionService.GetOnlyCurrentAssetLastInspectionRecords(inspectionRecord.InspectionRecordType != default(ModelEnums.InspectionType));
            var assetKey            = AssetKey?.ToString();

            return Resolver.Resolve<DVSCValidation>().HasCurrentOdodmeterLow(lastInspectionInfos, OdometerText, assetKey);
        }


        public override bool Validate()
        {
            // SaveAssetState comes last, so the asset state is written only after every earlier
            // check has passed.
            return ValidateOdometer() && ValidateZoneVisitId() && ValidateAllPointsAreCompleted(InspectionPoints) && SaveAssetState();
        }

        public void ValidatePointEntries()
        {
            // Earlier errors are cleared first, so the messages reflect only the points as they
            // are now.
            ClearErrors(true);

            if (ValidateAllPointsAreCompleted(InspectionPoints))
            {
                // This runs only once every point is checked. It takes the first Repair or
                // Critical point without driver notes and names it in the message. When no such
                // point exists, Validate receives true.
                var incompletePoint  = InspectionPoints.FirstOrDefault(i => (i.CurrentState == ModelEnums.DefectState.Repair || i.CurrentState == ModelEnums.DefectState.Critical) && (string.IsNullOrEmpty(i.DriverNotes)));
                Validate(incompletePoint == null, Localization.Format("InspectionPoint_CompleteInspectionPointNotes", incompletePoint?.Name));
            }
        }
        #endregion
    }
}
