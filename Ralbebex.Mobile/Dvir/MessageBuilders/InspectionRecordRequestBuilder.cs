/*
 * Turns an inspection record into an upload request. It maps the record's inspection type to the
 * type value the request carries, scales the user signature image, and adds device, driver, timing
 * and GPS data. The command is sent as an integer string.
 */
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Core.Models;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Dvir.Messages;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Dvir.Services;
using Ralbebex.Mobile.Routing.MessageBuilders;
using Unity;

namespace Ralbebex.Mobile.Dvir.MessageBuilders
{
    class InspectionRecordRequestBuilder : RequestBuilder
    {
        public InspectionRecordRequestBuilder(IUnityContainer container) : base(container)
        {
        }

        public InspectionRecordUploadRequest BuildInspectionRecordUploadRequest(Commands command, InspectionRecord inspectionRecord)
        {
            var inspectionType = inspectionRecord.InspectionRecordType;
            // Starts from the record's own type name; the two checks below replace it only for
            // PRETRIP and MIDTRIP.
            var inspectionRecordType = inspectionRecord.InspectionRecordType.ToString();
            if (inspectionType == ModelEnums.InspectionType.PRETRIP)
            {
                // A PRETRIP record is sent with the type POSTTRIP.
                inspectionRecordType = ModelEnums.InspectionType.POSTTRIP.ToString();
            }

            if(inspectionType == ModelEnums.InspectionType.MIDTRIP)
            {
                // A MIDTRIP record is sent with the type INFORMAL, and every other type keeps its
                // own name.
                inspectionRecordType = ModelEnums.InspectionType.INFORMAL.ToString();
            }

            // The record must already hold a UserSignature, because its Content is read with no
            // null check.
            var scaledSigantureData = SignatureScalingUtil.ScaleSignatureImage(inspectionRecord.UserSignature.Content);

            // The start and end times use the "s" format, a sortable yyyy-MM-ddTHH:mm:ss pattern
            // with no time zone offset. The GPS element comes from
            // DvscLocationService.FirstPosition rather than from the record, and the record's own
            // forms list is passed through.
            return new InspectionRecordUploadRequest()
            {
                Cmd = CommandsUtil.ToIntString(command),
                InspectionRecordID = inspectionRecord.Id,
                Organization = DeviceInfo.OrgId,
                Driver = DeviceInfo.DriverName,
                DriverKey = DeviceInfo.DriverId,
                DeviceID = DeviceInfo.DeviceId,
                InspectionStartTime = inspectionRecord.InspectionStartTime.ToString("s"),
                InspectionEndTime = inspectionRecord.InspectionEndTime.ToString("s"),
                InspectionType = inspectionRecordType,
                Gps = CreateGPSLocation(DvscLocationService.FirstPosition),
                ListInspectionForms = inspectionRecord.ListInspectionForms,
                UserSignature = new ImageServerMedia(scaledSigantureData,null),
            };
        }
    }
}
