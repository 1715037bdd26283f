/*
 * Plain data holder with no XML attributes; it pairs a field and its parent field with owner,
 * parent, stop, location and LCode identifiers.
 */
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Messages
{
    public class ImagePictureReport
    {
        public string OwnerId { get; set; }

        public string ParentId { get; set; }

        public string StopId { get; set; }

        public string LocationKey { get; set; }

        public int LCode { get; set; }

        public MessageFieldElement Field { get; set; }

        public MessageFieldElement ParentField { get; set; } 
    }
}
