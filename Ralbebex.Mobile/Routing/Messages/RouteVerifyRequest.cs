/*
 * Route verification request sent with the CLRPRERFCAUTH command under root MLW. All route names
 * go in one RouteNames string attribute.
 */
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Routing.Messages
{
    [XmlRoot("MLW")]
    public class RouteVerifyRequest : BaseRouteRequest
    {
        #region properties

        [XmlAttribute]
        public string RouteNames { get; set; }

        #endregion

        #region methods

        public RouteVerifyRequest()
            : base(Commands.CLRPRERFCAUTH)
        {
        }

        #endregion
    }
}
