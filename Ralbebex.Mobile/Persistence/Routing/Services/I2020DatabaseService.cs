namespace Ralbebex.Mobile.Persistence.Routing.Services
{
    /// <summary>
    /// The 2020 mode's own SQLite store, resolved to drop it when the app's data is wiped.
    /// </summary>
    public interface I2020DatabaseService
    {
        void DropDatabase(bool recreateDatabase = false);
    }
}
