using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Communication.Messages
{
    /// <remarks/>
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", ElementName = "wGlnResponse", IsNullable = false)]
    public class AuthTicketResponse : BaseResponse
    {
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string UTCOffset { get; set; }

        /// <remarks/>
        [XmlElement("AuthTicket", Form = XmlSchemaForm.Unqualified)]
        public AuthTicket AuthenticationTicket { get; set; }
    }

    /// <remarks/>
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", ElementName = "AuthTicket", IsNullable = false)]
    public class AuthTicket
    {
        /// <remarks/>
        [XmlElement()]
        public Ticket Ticket { get; set; }

        /// <remarks/>
        [XmlElement()]
        public ExpiryTime ExpiryTime { get; set; }
    }

    /// <remarks/>
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", ElementName = "Ticket", IsNullable = false)]
    public class Ticket
    {
        /// <remarks/>
        [XmlTextAttribute()]
        public string Value { get; set; }
    }

    /// <remarks/>
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", ElementName = "ExpiryTime", IsNullable = false)]
    public class ExpiryTime
    {
        /// <remarks/>
        [XmlTextAttribute()]
        public DateTime Value { get; set; }
    }

}
