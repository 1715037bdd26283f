/*
 * Declares saving ticket info to a database, reading it back, and clearing it.
 */
namespace Ralbebex.Mobile.Core.Interfaces
{
    public interface ISsoAuthTicketService
    {
        void SaveInfoToDb(ISsoAuthTicketInfo info);
        void RetrieveInfoFromDb();
        void ClearDb();
    }
}
