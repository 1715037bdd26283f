/*
 * Entity carrying a single SessionId string.
 */
using GARVEVEX.Foundation.Core.Models;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class ScanRouteSession : EntityBase
    {
        public string SessionId { get; set; }
    }
}
