/*
 * Extends the shared database service with database creation and a command whose scalar result
 * comes back as an int.
 */
using GARVEVEX.Foundation.Core.Interfaces;

namespace Ralbebex.Mobile.Persistence.Dvir.Interfaces
{
    public interface IDvirDatabaseService : IDatabaseService
    {
        void CreateDatabase();
        int ExecuteScalar(string command);
    }
}
