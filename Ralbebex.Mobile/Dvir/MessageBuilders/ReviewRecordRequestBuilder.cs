/*
 * Wraps a reviewable record in an upload request, together with a GPS element built from
 * DvscLocationService.FirstPosition and an empty error string.
 */
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Dvir.Messages;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Dvir.Services;
using Ralbebex.Mobile.Routing.MessageBuilders;
using Unity;

namespace Ralbebex.Mobile.Dvir.MessageBuilders
{
    class ReviewRecordRequestBuilder : RequestBuilder
    {
        public ReviewRecordRequestBuilder(IUnityContainer container) : base(container)
        {
        }

        public ReviewRecordUploadRequest BuildReviewRecordUploadRequest(Commands command, ReviewableRecord reviewableRecord)
        {
            // Cmd uses the enum member name, not the integer string that the other builders
            // produce with CommandsUtil.ToIntString.
            return new ReviewRecordUploadRequest()
            {
                Cmd = command.ToString(),
                Error = string.Empty,
                ReviewableRecord = reviewableRecord,
                Gps = this.CreateGPSLocation(DvscLocationService.FirstPosition),
            };
        }
    }
}
