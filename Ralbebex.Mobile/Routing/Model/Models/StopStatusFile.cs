using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.Routing.Model.Enums;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    /// <summary>
    /// Pairs a file path with the routing status it records.
    /// </summary>
    public class StopStatusFile : OwnedEntityBase
    {
        public string Path { get; set; }
        public RoutingStatus Status { get; set; }
    }
}
