/*
 * Saves, restores and clears the single-sign-on ticket in the main database. Saving wipes the
 * table first and inserts only a valid ticket. Restoring hands the first valid row to the resolved
 * SSO service.
 */
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Persistence.Entities;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Persistence.Services
{
    public class SsoAuthTicketService : ISsoAuthTicketService
    {
        #region Properties

        /// <summary>
        /// Resolved on each access, so when it is null every call below is skipped through the
        /// null-conditional operator.
        /// </summary>
        private IDatabaseService DbService => Resolver.Resolve<IDatabaseService>();

        #endregion

        #region Methods

        public void SaveInfoToDb(ISsoAuthTicketInfo info)
        {
            // Clearing first leaves at most one ticket row, and invalid input still wipes the
            // stored ticket.
            ClearDb();

            var entity = new SsoAuthTicketEntity
            {
                AuthType = info.AuthType,
                AuthTicket = info.AuthTicket,
                UserProfileSoapXml = info.UserProfileSoapXml,
            };

            if (entity.IsValid)
            {
                DbService?.Insert(entity);
            }
        }

        public void RetrieveInfoFromDb()
        {
            var entity = DbService?.FirstOrDefault<SsoAuthTicketEntity>();

            // Nothing is passed on when there is no row or when its ticket or profile XML is
            // empty.
            if (entity?.IsValid == true)
            {
                Resolver.Resolve<ISsoService>().ProcessAuthTicketInfo(entity);
            }
        }

        public void ClearDb()
        {
            DbService?.DeleteAll<SsoAuthTicketEntity>();
        }

        #endregion
    }
}
