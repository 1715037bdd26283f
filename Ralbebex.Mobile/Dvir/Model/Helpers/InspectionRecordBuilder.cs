/*
 * Creates InspectionRecord instances at three points in an inspection: when one starts, when a
 * post-trip inspection starts with its forms, and when a record is closed into a finished copy.
 * The constructor resolves IConfiguration from the Unity container once. BuildInspectionRecord
 * reads that configuration's FormalInspection flag to pick the formality.
 * BuildPostTripInspectionRecord builds on BuildInspectionRecord and then attaches the given forms.
 * BuildUnsafeInspectionRecord takes the type, formality, start time and signature from an existing
 * record and stamps the end time.
 */
using System;
using System.Collections.Generic;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Models;
using Unity;

namespace Ralbebex.Mobile.Dvir.Model.Helpers
{
    public class InspectionRecordBuilder
    {
        public IUnityContainer Container { get; set; }
        public IConfiguration Config { get; set; }

        public InspectionRecordBuilder(IUnityContainer container)
        {
            this.Container = container;
            // Resolved once here, so every record this builder makes uses this IConfiguration
            // instance.
            Config = this.Container.Resolve<IConfiguration>();
        }

        public InspectionRecord BuildInspectionRecord(ModelEnums.InspectionType inspectionRecordType)
        {
            // The start time is UTC. InspectionEndTime stays at default(DateTime) until a finished
            // record is built.
            return new InspectionRecord
            {
                IsInspectionInProgress = true,
                InspectionRecordType = inspectionRecordType,
                InspectionFormality = Config.FormalInspection ? ModelEnums.InspectionFormality.FORMAL : ModelEnums.InspectionFormality.INFORMAL,
                InspectionStartTime = DateTime.UtcNow
            };
        }

        public InspectionRecord BuildPostTripInspectionRecord(List<InspectionForm> forms)
        {
            InspectionRecord inspectionRecord = BuildInspectionRecord(ModelEnums.InspectionType.POSTTRIP);
            // Replaces the empty wrapper that InspectionRecord creates by default. The caller's
            // list is stored by reference, not copied.
            inspectionRecord.ListInspectionForms = new ListInspectionForms
            {
                InspectionForms = forms
            };
            return inspectionRecord;
    }

        public InspectionRecord BuildUnsafeInspectionRecord(InspectionRecord record, List<InspectionForm> forms)
        {
            // Builds a new record instead of changing the given one. Id, Driver, DriverKey,
            // DeviceID, Organization and InspectionReportID are not carried over. The forms list
            // and the signature object are shared by reference.
            return new InspectionRecord
            {
                IsInspectionInProgress = false,
                InspectionRecordType = record.InspectionRecordType,
                InspectionFormality = record.InspectionFormality,
                InspectionStartTime = record.InspectionStartTime,
                InspectionEndTime = DateTime.UtcNow,
                ListInspectionForms = new ListInspectionForms
                {
                    InspectionForms = forms
                },
                UserSignature = record.UserSignature
            };
        }
    }
}
