/*
 * Builds the body-less MLW request for the AuthTicket command; BaseRequest's constructor supplies
 * its command, timestamp and device attributes.
 */
using System.CodeDom.Compiler;
using System.Xml.Serialization;

using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Communication.Messages
{
    /// <remarks/>
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute("MLW")]
    public class AuthTicketRequest : BaseRequest
    {
        public AuthTicketRequest() : base(Commands.AuthTicket)
        {
        }
    }
}
