/*
 * Builds the body-less MLW request for the Logout command, with BaseRequest's constructor
 * supplying the command, timestamp and device attributes.
 */
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Communication.Messages
{
    /// <remarks/>
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(ElementName = "MLW", IsNullable = false)]
    public class LogoutRequest : BaseRequest
    {
        public LogoutRequest() : base(Commands.Logout)
        { 
        }
    }
    
}
