/*
 * Declares a mutable record holding an auth type number, a ticket string and profile XML.
 */
namespace Ralbebex.Mobile.Core.Interfaces
{
    public interface ISsoAuthTicketInfo
    {
        int AuthType { get; set; }
        string AuthTicket { get; set; }
        string UserProfileSoapXml { get; set; }
    }
}
