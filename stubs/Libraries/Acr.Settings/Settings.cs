// Stand-in for Acr.Settings: key/value settings kept as JSON strings, in memory or in a file that the host names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Acr.Settings
{
    public enum SettingChangeAction { Add, Update, Remove, Clear }

    public class SettingChangeEventArgs : EventArgs
    {
        public SettingChangeEventArgs(SettingChangeAction action, string key, object value)
        {
            Action = action;
            Key = key;
            Value = value;
        }

        public SettingChangeAction Action { get; }
        public string Key { get; }
        public object Value { get; }
    }

    public interface ISettings
    {
        event EventHandler<SettingChangeEventArgs> Changed;
        JsonSerializerSettings JsonSerializerSettings { get; set; }
        List<string> KeysNotToClear { get; }
        IReadOnlyDictionary<string, string> List { get; }
        T Get<T>(string key, T defaultValue = default);
        T GetRequired<T>(string key);
        void Set<T>(string key, T value);
        bool SetDefault<T>(string key, T value);
        bool Contains(string key);
        bool Remove(string key);
        void Clear();
    }

    public class SettingsImpl : ISettings
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();
        readonly string filePath;

        /// <param name="filePath">Where the settings are kept between runs; null keeps them in memory.</param>
        public SettingsImpl(string filePath = null)
        {
            this.filePath = filePath;
            if (filePath != null && File.Exists(filePath))
                values = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(filePath)) ?? values;
        }

        public event EventHandler<SettingChangeEventArgs> Changed;
        public JsonSerializerSettings JsonSerializerSettings { get; set; } = new JsonSerializerSettings();
        public List<string> KeysNotToClear { get; } = new List<string>();

        public IReadOnlyDictionary<string, string> List
        {
            get { lock (values) return new Dictionary<string, string>(values); }
        }

        public T Get<T>(string key, T defaultValue = default)
        {
            string raw;
            lock (values)
                if (!values.TryGetValue(key, out raw))
                    return defaultValue;
            return JsonConvert.DeserializeObject<T>(raw, JsonSerializerSettings);
        }

        public T GetRequired<T>(string key)
        {
            if (!Contains(key))
                throw new ArgumentException($"Setting '{key}' is not set");
            return Get<T>(key);
        }

        public void Set<T>(string key, T value)
        {
            bool had;
            lock (values)
            {
                had = values.ContainsKey(key);
                values[key] = JsonConvert.SerializeObject(value, JsonSerializerSettings);
                Save();
            }
            Changed?.Invoke(this, new SettingChangeEventArgs(had ? SettingChangeAction.Update : SettingChangeAction.Add, key, value));
        }

        public bool SetDefault<T>(string key, T value)
        {
            if (Contains(key))
                return false;
            Set(key, value);
            return true;
        }

        public bool Contains(string key)
        {
            lock (values) return values.ContainsKey(key);
        }

        public bool Remove(string key)
        {
            lock (values)
            {
                if (!values.Remove(key))
                    return false;
                Save();
            }
            Changed?.Invoke(this, new SettingChangeEventArgs(SettingChangeAction.Remove, key, null));
            return true;
        }

        public void Clear()
        {
            lock (values)
            {
                foreach (var key in values.Keys.Except(KeysNotToClear).ToList())
                    values.Remove(key);
                Save();
            }
            Changed?.Invoke(this, new SettingChangeEventArgs(SettingChangeAction.Clear, null, null));
        }

        void Save()
        {
            if (filePath != null)
                File.WriteAllText(filePath, JsonConvert.SerializeObject(values));
        }
    }

    public static class CrossSettings
    {
        /// <summary>The app's settings; the host may set one kept in a file.</summary>
        public static ISettings Current { get; set; } = new SettingsImpl();
    }
}
