/*
 * Tier model for one inspection point in a safety-check zone, pairing the current InspectionPoint
 * with the same point from the previous inspection. Its state is parsed from
 * CurrentInspectionPointState on every access. The owning SafetyCheckZoneViewModel assigns
 * ValidateInspectionPoints, which this model calls after a toggle and before opening the defect
 * record, so zone-level errors follow each change. ShowPreviousDefectRecord opens the previous
 * record only when it has notes and otherwise shows an alert.
 */
using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Models;
using GARVEVEX.Foundation.Core.UnityExt;

using System;
using Ralbebex.Mobile.Ui.Dvir.Helpers;
using GARVEVEX.Foundation.Core.Utils;

using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Dvir.Models
{
    public class InspectionPointModel : DvscTierModelBase
    {
        /// <summary>
        /// PreviousRepairNotes, PreviousDriverNotes and ShowPreviousDefectRecord dereference
        /// previousInspectionPoint, so they need it set.
        /// </summary>
        public InspectionPointModel(InspectionPoint inspectionPoint, InspectionPoint previousInspectionPoint)
        {
            InspectionPoint = inspectionPoint;
            PreviousInspectionPoint = previousInspectionPoint;
        }
        
        #region Data

        public InspectionPoint InspectionPoint { get; set; }

        public InspectionPoint PreviousInspectionPoint { get; set; }

        /// <summary>
        /// Set by the owning zone to its ValidatePointEntries. It stays null for a point built
        /// outside a zone, in which case calls to it are skipped.
        /// </summary>
        public Action ValidateInspectionPoints { get; set; }

        public override object DataObj
        {
            get { return InspectionPoint; }
        }

        public override string TierId
        {
            get { return InspectionPoint.Id; }
        }

        #endregion

        #region Actions

        public Command ShowDefectRecordCommand { get; set; }
        public Command ToggleDefectStateCommand { get; set; }
        public Command ShowPreviousDefectRecordCommand { get; set; }

        #region ShowDefectRecord

        public void ShowDefectRecord()
        {
            // Posted to the main thread so validation and navigation run there. The method returns
            // before navigation finishes.
            Device.BeginInvokeOnMainThread(async () =>
            {
                ValidateInspectionPoints?.Invoke();
                await Resolver.Resolve<IDvscUiService>().NavigateToDefectRecordView(InspectionPoint);
            });
        }

        #endregion ShowDefectRecord


        #region ToggleCurrentDefectState

        public void ToggleDefectState()
        {
            // Moves to the state AssetStateUtil picks for the current one and stores it as the
            // enum name string that CurrentState parses back. The point is then persisted
            // immediately.
            InspectionPoint.CurrentInspectionPointState = AssetStateUtil.SetCurrentInspectionPointState(CurrentState).ToString();
            DatabaseService.Update(InspectionPoint);

            // Runs after the save so the zone recounts points using the new state.
            ValidateInspectionPoints?.Invoke();

            // These two bindings depend directly on CurrentState and are refreshed after
            // validation.
            OnPropertyChanged("CurrentDefectStateImage");
            OnPropertyChanged("HasDefect");
        }

        #endregion ToggleCurrentDefectState


        #region ShowPreviousDefectRecord


        public void ShowPreviousDefectRecord()
        {
            // A non-empty driver note or repair note from the previous inspection is enough to
            // open its record.
            if (!string.IsNullOrEmpty(PreviousDriverNotes)
                || !string.IsNullOrEmpty(PreviousRepairNotes))
            {
                Resolver.Resolve<IDvscUiService>().NavigateToPreviousDefectRecordView(PreviousInspectionPoint);
            }
            else
            {
                AlertDialog.Alert("Information_Title", "Common_NoNotes");
            }
        }


        #endregion ShowPreviousDefectRecord

        #endregion Actions

        #region Properties

        public string Name
        {
            get { return InspectionPoint.Name; }
        }

        public string DriverNotes { get { return InspectionPoint.DriverNoteRecord; } }
        public string NoteImage { get { return "note.png"; } }

        /// <summary>
        /// Repair and Critical count as defects. NotChecked and any other state do not.
        /// </summary>
        public bool HasDefect
        {
            get
            {
                return (CurrentState == ModelEnums.DefectState.Repair) || (CurrentState == ModelEnums.DefectState.Critical);
            }
        }


        public string PreviousRepairNotes { get { return PreviousInspectionPoint.RepairNoteRecord; } }
        public string PreviousDriverNotes { get { return PreviousInspectionPoint.DriverNoteRecord; } }


        /// <summary>
        /// The previous-state members run AssetStateUtil on the current InspectionPoint, not on
        /// PreviousInspectionPoint.
        /// </summary>
        public string PreviousDefectStateImage { get { return AssetStateUtil.PreviousDefectStateColumnImage(InspectionPoint, true); } }
        public bool IsPreviousDefectStateVisible { get { return AssetStateUtil.PreviousDefectStateImageIsVisible(InspectionPoint); } }
        public ModelEnums.DefectState PreviousState { get { return AssetStateUtil.PreviousDefectStateColumn(InspectionPoint); } }


        public ModelEnums.DefectState CurrentState
        {
            get
            {
                return EnumUtil.ToEnum<ModelEnums.DefectState>(InspectionPoint.CurrentInspectionPointState);
            }
        }
        public string CurrentDefectStateImage
        {
            get
            {
                return AssetStateUtil.DefectStateImage(InspectionPoint);
            }
        }



        #endregion
    }
}
