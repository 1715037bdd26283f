using Ralbebex.Mobile.Communication.Enums;
using System.Xml.Serialization;
using System;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Core.Enums;

namespace Ralbebex.Mobile.Routing.Messages
{
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="MLW", IsNullable=false)]
    public class StartTripRequest : BaseRouteRequestWithFD
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StartTripRequest"/> class.
        /// </summary>
        public StartTripRequest()
            : base(Commands.STARTROUTE)
        {
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TruckId
        {
            get;
            set;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TrailerId
        {
            get;
            set;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Odometer
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the pre trip start time.
        /// </summary>
        /// <value>
        /// The pre trip start time.
        /// </value>
        [XmlIgnore]
        public DateTime PreTripStartTime { get; set; }

        /// <summary>
        /// Gets or sets the pre trip start time XML.
        /// </summary>
        /// <value>
        /// The pre trip start time XML.
        /// </value>
        [XmlAttribute("PreTripStartTime")]
        public string PreTripStartTimeXml
        {
            // The extra true argument makes this format differ from the other timestamps here;
            // keep it when changing the format call.
            get { return DateTimeUtil.ToValidwGLNDateTimeStr(this.PreTripStartTime, true); }
            set { this.PreTripStartTime = DateTimeUtil.ParsewGlnDateTime(value); }
        }

    }
}
