/*
 * Route request sent with the INFO command under root MLW. It carries the route key, vehicle key
 * and trip date as three string attributes.
 */
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Messages;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Messages
{    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="MLW", IsNullable=false)]
    public class RequestRouteRequest : BaseRequest
    {
        public RequestRouteRequest()
            : base(Commands.INFO) { }

        [XmlAttribute]
        public string RouteKey { get; set; }

        [XmlAttribute]
        public string VehicleKey { get; set; }

        /// <summary>
        /// The trip date is written exactly as the caller sets it, because no DateTime property or
        /// formatting helper sits behind it.
        /// </summary>
        [XmlAttribute]
        public string TripDate { get; set; }

    }

}
