/*
 * Declares the attributes shared by server replies, read from the response root element: type,
 * organization, timestamp, result and a SendPoll flag. SendPoll stays false when its attribute is
 * absent.
 */
using Ralbebex.Mobile.Communication.Interfaces;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Communication.Messages
{
    /// <remarks/>
    public class BaseResponse : IResponse
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OrgId { get; set; }


        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TStamp { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Res { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool SendPoll { get; set; }
    }

    /// <summary>
    /// Adds a GroupId attribute for replies that report the device's group, such as the device
    /// connect and logout responses.
    /// </summary>
    public class BaseGroupResponse : BaseResponse
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GroupId { get; set; }
    }
}
