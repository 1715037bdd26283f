using System;
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Interfaces;
using KeyValuePair = GARVEVEX.Foundation.Core.Models.KeyValuePair;
using Newtonsoft.Json;

namespace GARVEVEX.Foundation.Core.Services
{
    /// <summary>
    /// Keeps KeyValuePair rows in the app database; an entity is stored as JSON under its type's
    /// full name.
    /// </summary>
    public class KeyValueStoreService : SQLiteDatabaseService, IKeyValueStoreService
    {
        public override List<Type> GetTables()
        {
            return new List<Type> { typeof(KeyValuePair) };
        }

        public void SaveEntity<T>(T entity)
        {
            SaveString(typeof(T).FullName, JsonConvert.SerializeObject(entity));
        }

        public T GetEntity<T>() where T : class
        {
            var json = GetString(typeof(T).FullName);
            return json == null ? null : JsonConvert.DeserializeObject<T>(json);
        }

        public void RemoveEntity<T>()
        {
            Delete(new KeyValuePair { Key = typeof(T).FullName });
        }

        public bool GetBool(string key, bool defaultValue = false)
        {
            var value = GetString(key);
            return value == null ? defaultValue : bool.Parse(value);
        }

        public void SaveBool(string key, bool value)
        {
            SaveString(key, value.ToString());
        }

        public string GetString(string key, string defaultValue = null)
        {
            return Query<KeyValuePair>("SELECT * FROM KeyValuePair WHERE Key = ?", key)?.FirstOrDefault()?.Value ?? defaultValue;
        }

        public void SaveString(string key, string value)
        {
            InsertOrReplace(new KeyValuePair { Key = key, Value = value });
        }
    }
}
