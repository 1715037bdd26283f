/*
 * Stop request with field data. Its string attributes (stop key, customer number, Type, SCode,
 * Action and odometer) are written as given, with no parsing or formatting here. The parameterless
 * constructor, needed by XmlSerializer, uses Commands.UNKNOWN. Senders set the real command
 * through the command constructor.
 */
using Ralbebex.Mobile.Communication.Enums;
using System.Xml.Serialization;
using System;

namespace Ralbebex.Mobile.Routing.Messages
{
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="MLW", IsNullable=false)]
    public class WirelessStopRequest : BaseRouteRequestWithFD
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string StopKey
        {
            get;
            set;
        }

        /// <summary>
        /// XmlSerializer omits null string attributes, so any of these left unset simply does not
        /// appear on the MLW element.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CustomerNo
        {
            get;
            set;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type
        {
            get;
            set;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SCode
        {
            get;
            set;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Action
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

        public WirelessStopRequest()
            : this(Commands.UNKNOWN)
        {

        }

        public WirelessStopRequest(Commands cmd)
            : base(cmd)
        {
        } 
    }
}
