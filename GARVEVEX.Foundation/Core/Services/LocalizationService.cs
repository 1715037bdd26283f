using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Core.Xml;

namespace GARVEVEX.Foundation.Core.Services
{
    /// <summary>
    /// Reads the .resx table that each dictionary's AppResourceId names, from the dictionary's own
    /// assembly, in the current UI culture. Strings the server sends take precedence.
    /// </summary>
    public class LocalizationService : ILocalizationService
    {
        private const string NotApplicableKey = "Common_NotApplicable";

        private readonly List<ResourceManager> _resourceManagers;
        private Dictionary<string, string> _serverStrings = new Dictionary<string, string>();
        private string _timeStamp;
        private HashSet<string> _texts;

        public LocalizationService(IEnumerable<ILocalizationDictionary> dictionaries)
        {
            _resourceManagers = dictionaries.Select(d => new ResourceManager(d.AppResourceId, d.GetType().Assembly)).ToList();
            Images = new StringsObject(this);
        }

        public dynamic Images { get; }

        public string GetString(string key, bool logMissing = true)
        {
            if (key == null)
                return null;

            if (_serverStrings.TryGetValue(key, out var value))
                return value;

            foreach (var resourceManager in _resourceManagers)
            {
                value = resourceManager.GetString(key, CultureInfo.CurrentUICulture);
                if (value != null)
                    return value;
            }

            if (logMissing && IsKeyName(key))
                Resolver.Resolve<ILoggerService>()?.Warning("Localization - no string for key {0}", key);
            return key;
        }

        /// <summary>
        /// A key is a name of letters, digits and underscores; a text handed in again once translated
        /// (a table's value, or one with spaces or signs) comes back as it is, with no warning.
        /// </summary>
        private bool IsKeyName(string key)
        {
            if (key.Length == 0 || !char.IsLetter(key[0]) || !key.All(c => char.IsLetterOrDigit(c) || c == '_'))
                return false;
            _texts ??= new HashSet<string>(_resourceManagers.SelectMany(r =>
                r.GetResourceSet(CultureInfo.InvariantCulture, true, true).Cast<DictionaryEntry>().Select(e => e.Value as string)));
            return !_texts.Contains(key);
        }

        public string Format(string key, params object[] args)
        {
            return string.Format(GetString(key), args);
        }

        public string FormatAll(string key, params string[] argKeys)
        {
            return Format(key, argKeys.Select(k => GetString(k)).ToArray<object>());
        }

        public string FormatCount(string key, int count)
        {
            return Format(key, count);
        }

        public string FormatList(IEnumerable<string> items)
        {
            return string.Join(", ", items);
        }

        public string PromptString(string keyOrText, bool isText = false)
        {
            return Format("Common_PromptFormat", isText ? keyOrText : GetString(keyOrText));
        }

        /// <summary>
        /// The key is the enum's type name and the value, e.g. "RoutingStatus_Complete"; without a
        /// string the value's own name is shown.
        /// </summary>
        public string GetEnumString(Enum value)
        {
            var key = value.GetType().Name + "_" + value;
            var text = GetString(key, false);
            return text == key ? value.ToString() : text;
        }

        public string GetEnumString<T>(T value) where T : Enum
        {
            return GetEnumString((Enum)value);
        }

        public string DateFormat(string key)
        {
            return GetString(key);
        }

        public string FormatDate(DateTime dt)
        {
            return dt.IsValidDateTime() ? dt.ToString(DateFormat("Common_DateFormat")) : GetString(NotApplicableKey);
        }

        public string FormatTime(DateTime dt, bool addSeconds = false)
        {
            if (!dt.IsValidDateTime())
                return GetString(NotApplicableKey);

            var format = DateFormat("Common_TimeFormat");
            return dt.ToString(addSeconds ? format.Replace("mm", "mm:ss") : format);
        }

        public string FormatTime(DateTime dt, string rscName, bool addSeconds = false, bool emptyIfInvalid = false)
        {
            if (emptyIfInvalid && !dt.IsValidDateTime())
                return string.Empty;

            return Format(rscName, FormatTime(dt, addSeconds));
        }

        public string FormatShortDateTime(DateTime dt, bool addSeconds = false, bool emptyIfInvalid = false)
        {
            if (!dt.IsValidDateTime())
                return emptyIfInvalid ? string.Empty : GetString(NotApplicableKey);

            var format = DateFormat("Common_DateTimeFormat");
            return dt.ToString(addSeconds ? format.Replace("mm", "mm:ss") : format);
        }

        /// <summary>
        /// Hours and minutes, e.g. 75 gives "1:15"; no time (0 or less) is not applicable.
        /// </summary>
        public string FormatMinutes(int minutes)
        {
            return minutes > 0 ? $"{minutes / 60}:{minutes % 60:00}" : GetString(NotApplicableKey);
        }

        public string GetLocaleTimeStamp()
        {
            return _timeStamp;
        }

        public void UpdateResources(ResourceDictionary resources)
        {
            _serverStrings = (resources.Entries ?? new List<ResourceEntry>())
                .GroupBy(e => e.ID)
                .ToDictionary(g => g.Key, g => g.Last().Value);
            _timeStamp = resources.TStamp;
        }

        /// <summary>
        /// Back to the app's own strings only.
        /// </summary>
        public void InitDictionary()
        {
            _serverStrings = new Dictionary<string, string>();
            _timeStamp = null;
        }

        public string CreateResourceFile()
        {
            var keys = _resourceManagers
                .SelectMany(rm => rm.GetResourceSet(CultureInfo.InvariantCulture, true, true).Cast<DictionaryEntry>().Select(e => (string)e.Key))
                .Concat(_serverStrings.Keys)
                .Distinct()
                .OrderBy(k => k, StringComparer.Ordinal);

            var resources = new ResourceDictionary
            {
                Language = CultureInfo.CurrentUICulture.Name,
                TStamp = _timeStamp,
                Entries = keys.Select(k => new ResourceEntry { ID = k, Value = GetString(k) }).ToList()
            };

            var fileService = Resolver.Resolve<IFileService>();
            var path = Path.Combine(fileService.GetPublicPath(), "Resources.xml");
            fileService.WriteAllText(path, Serializer.Serialize(resources));
            return path;
        }

        private class StringsObject : DynamicObject
        {
            private readonly LocalizationService _service;

            public StringsObject(LocalizationService service)
            {
                _service = service;
            }

            public override bool TryGetMember(GetMemberBinder binder, out object result)
            {
                result = _service.GetString(binder.Name);
                return true;
            }
        }
    }
}
