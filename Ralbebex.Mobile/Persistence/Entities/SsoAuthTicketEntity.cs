/*
 * Stores the SSO auth ticket, the user profile XML and the auth type in the SsoAuthTicket table.
 */
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.Core.Interfaces;
using SQLite;

namespace Ralbebex.Mobile.Persistence.Entities
{
    [Table(TABLE_NAME)]
    public class SsoAuthTicketEntity : EntityBase, ISsoAuthTicketInfo
    {
        #region Constants

        public const string TABLE_NAME = "SsoAuthTicket";

        #endregion

        #region Properties

        public string AuthTicket { get; set; }

        public string UserProfileSoapXml { get; set; }

        public int AuthType { get; set; }

        /// <summary>
        /// Not stored; true only when both the ticket and the profile XML are non-empty, and
        /// AuthType is not checked.
        /// </summary>
        [Ignore]
        public bool IsValid => !string.IsNullOrEmpty(AuthTicket)
                               && !string.IsNullOrEmpty(UserProfileSoapXml);

        #endregion
    }
}
