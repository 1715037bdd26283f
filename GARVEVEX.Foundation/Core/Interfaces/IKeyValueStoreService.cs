namespace GARVEVEX.Foundation.Core.Interfaces
{
    /// <summary>
    /// Small values and whole objects kept by key in the app database.
    /// </summary>
    public interface IKeyValueStoreService
    {
        void SaveEntity<T>(T entity);
        T GetEntity<T>() where T : class;
        void RemoveEntity<T>();
        bool GetBool(string key, bool defaultValue = false);
        void SaveBool(string key, bool value);
        string GetString(string key, string defaultValue = null);
        void SaveString(string key, string value);
        void DropDatabase(bool recreateDatabase = false);
    }
}
