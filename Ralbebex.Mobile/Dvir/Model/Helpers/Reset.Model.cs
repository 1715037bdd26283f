/*
 * Extension methods clear an inspection record and its forms so they can be filled in again. The
 * record's times go to DateTime.MinValue and its signature to null. Each form's odometer is
 * emptied and its asset state is set to UNDETERMINED's name. Each point's state becomes
 * UNSELECTED's name and both of its notes are emptied. Objects change in place and the same
 * instances are returned.
 */
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Models;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Dvir.Model.Helpers
{
    public static class ResetModel
    {
        public static InspectionRecord ResetInspectionRecordAndForms(this InspectionRecord inspectionRecord)
        {
            if (inspectionRecord == null) return null;

            // The record's own fields are reset before its forms, so a record with no form list
            // comes back with only those fields cleared.
            var result = inspectionRecord.ResetInspectionRecord();
            if (inspectionRecord.ListInspectionForms == null) return result;

            // Reassigning f inside the lambda leaves the list untouched; the reset takes effect
            // because each form object is changed in place.
            inspectionRecord.ListInspectionForms.InspectionForms.ForEach(f =>
            {
                f = f.ResetInspectionForm();
                f.ListZones.Zones.ForEach(z => z.ListInspectionPoints.InspectionPoints = z.ResetZoneAndInspectionPoints());
            });
            result = inspectionRecord;
            return result;
        }

        public static List<InspectionForm> ResetInspectionForms(this List<InspectionForm> forms)
        {
            if (forms == null) return null;

            forms.ForEach(f =>
            {
                f = f.ResetInspectionForm();
                f.ListZones.Zones.ForEach(z => z.ListInspectionPoints.InspectionPoints = z.ResetZoneAndInspectionPoints());
            });
            return forms;
        }

        private static InspectionForm ResetInspectionForm(this InspectionForm form)
        {
            if (form == null)
            {
                return null;
            }
            form.Odometer = "";
            form.AssetState = ModelEnums.AssetState.UNDETERMINED.ToString();
            form.ListZones.Zones.ForEach(z => z.ListInspectionPoints.InspectionPoints = z.ResetZoneAndInspectionPoints());

            return form;
        }

        private static List<InspectionPoint> ResetZoneAndInspectionPoints(this Zone zone)
        {
            if (zone == null) return null;
            // Points are updated in place, so the returned list is the same instance the zone
            // already holds, and assigning it back leaves the zone's reference unchanged.
            zone?.ListInspectionPoints?.InspectionPoints?.ForEach(point => point = point.ResetInspectionPoint());
            return zone.ListInspectionPoints.InspectionPoints;
        }

        private static InspectionRecord ResetInspectionRecord(this InspectionRecord inspectionRecord)
        {
            inspectionRecord.InspectionStartTime = System.DateTime.MinValue;
            inspectionRecord.InspectionEndTime = System.DateTime.MinValue;
            inspectionRecord.UserSignature = null;
            return inspectionRecord;
        }

        private static InspectionPoint ResetInspectionPoint(this InspectionPoint point)
        {
            point.CurrentInspectionPointState = ModelEnums.DefectState.UNSELECTED.ToString();
            point.RepairNoteRecord = "";
            point.DriverNoteRecord = "";
            return point;
        }
    }
}
