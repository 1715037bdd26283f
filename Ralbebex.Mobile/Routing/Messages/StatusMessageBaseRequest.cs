/*
 * Shared base for stop status requests. It carries truck, trailer, stop, location and odometer
 * attributes, plus a service mode, reason fields, unexpected items and an optional location
 * update. Enum values are hidden from the serializer and go through string shadow properties. On
 * write they yield null for None, so the attribute is dropped; on read they parse with None as the
 * fallback. MessageAuditItem, LocationElement and ServiceModeExtension shape those fields.
 */
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using GARVEVEX.Foundation.Core.Utils;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Messages
{
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRoot(ElementName = "MLW", IsNullable = false)]
    public class StatusMessageBaseRequest : BaseRouteRequestWithFD, IStopUpdateElement
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlAttribute()]
        public string TruckId
        {
            get;
            set;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttribute()]
        public string TrailerId
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string StopId
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string StopKey
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string LocationKey
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string Odometer
        {
            get;
            set;
        }

        /// <summary>
        /// Mode is written as its enum name in lower case. None becomes null, so XmlSerializer
        /// omits the mode attribute altogether. On read, EnumUtil.Parse gets ServiceMode.None as
        /// the fallback value.
        /// </summary>
        [XmlAttribute("mode")]
        public string ModeXml { get { return ServiceModeExtension.ToXmlString(Mode, true); } set { Mode = GARVEVEX.Foundation.Core.Utils.EnumUtil.Parse<ServiceMode>(value, ServiceMode.None); } }

        [XmlIgnore]
        public ServiceMode Mode { get; set; }

        [XmlElement("UnexpectedItem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<MessageAuditItem> UnexpectedItems
        {
            get;
            set;
        }

        [XmlAttribute()]
        public string ReasonId { get; set; }

        [XmlAttribute()]
        public string ReasonNote { get; set; }
        
        [XmlIgnore]
        public ReasonType ReasonType { get; set; }
        [XmlAttribute("ReasonType")]
        public string ReasonTypeXml 
        { 
            get { return ReasonTypeUtil.ToXmlString(ReasonType); } 
            // Writing goes through ReasonTypeUtil, but reading parses the enum name with None as
            // fallback. Because the two directions use different helpers, a change to one format
            // has to be matched in the other.
            set { ReasonType = EnumUtil.Parse(value, ReasonType.None); } 
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OriginalStopId { get; set; }

        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LocationElement LocationUpdate
        {
            get;
            set;
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor. It chains to Commands.UNKNOWN, so
        /// the real command comes through the other constructor.
        /// </summary>
        public StatusMessageBaseRequest()
            : this(Commands.UNKNOWN)
        {

        }

        public StatusMessageBaseRequest(Commands cmd)
            : base(cmd)
        {
            
        }

        /// <summary>
        /// True only when the list exists and holds at least one item, so null and empty lists are
        /// treated alike.
        /// </summary>
        public bool HasUnexpectedItems
        {
            get
            {
                return (this.UnexpectedItems != null && this.UnexpectedItems.Count > 0);
            }
        }

    }

    public class MessageAuditItem : IMessageAuditItem
    {
        [XmlAttribute]
        public string ItemKey { get; set; }

        /// <summary>
        /// Unlike the request time stamps, this DateTime is written directly by XmlSerializer in
        /// its standard dateTime format, not through DateTimeUtil.
        /// </summary>
        [XmlAttribute]
        public DateTime TStamp { get; set; }

        [XmlAttribute]
        public bool IsScanned { get; set; }
    }

    public class LocationElement
    {
        /// <summary>
        /// Both coordinates default to 0, so a LocationElement left unfilled still serializes as
        /// 0,0. A null LocationUpdate is omitted entirely.
        /// </summary>
        [XmlAttribute(DataType = "double")]
        public double Latitude { get; set; }

        [XmlAttribute(DataType = "double")]
        public double Longitude { get; set; }
    }

    public static class ServiceModeExtension
    {
        public static string ToXmlString(this ServiceMode serviceMode, bool lowerCase = false)
        {
            return serviceMode == ServiceMode.None 
                ? null 
                : (lowerCase ? serviceMode.ToString().ToLower() : serviceMode.ToString());
        }
    }

}
