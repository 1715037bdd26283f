/*
 * Builds the MLW request for the Login command, adding application version and name, configuration
 * timestamp and locale to BaseRequest's header. SyncRequired is a non-nullable xs:boolean, so
 * every request writes it as true or false.
 */
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Core.Messages;

namespace Ralbebex.Mobile.Communication.Messages
{
    /// <remarks/>
    [XmlTypeAttribute(AnonymousType=true)]
    [XmlRootAttribute("MLW")]
    public class LoginRequest : BaseRequest
    {
        public LoginRequest() : base(Commands.Login) { }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string AppV { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string AppN { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string CfgTStamp { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Locale { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute(DataType="boolean")]
        public bool SyncRequired { get; set; }
    }

}
