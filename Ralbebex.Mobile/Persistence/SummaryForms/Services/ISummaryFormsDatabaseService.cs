using GARVEVEX.Foundation.Core.Interfaces;

namespace Ralbebex.Mobile.Persistence.SummaryForms.Services
{
    public interface ISummaryFormsDatabaseService : IDatabaseService
    {
        // Creates a new File that contains the database
        // Deletes the file if a file already exists
        void CreateDatabase();
    }
}
