/*
 * Extends IDatabaseService with one extra operation, CreateDatabase.
 */
using GARVEVEX.Foundation.Core.Interfaces;

namespace Ralbebex.Mobile.Persistence.FieldData.Services {
    public interface IFieldDataDatabaseService : IDatabaseService {
        void CreateDatabase();
    }
}
