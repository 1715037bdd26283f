using System;
using System.Collections.Generic;
using GARVEVEX.Foundation.Core.Models;

namespace GARVEVEX.Foundation.Core.Interfaces
{
    /// <summary>
    /// The app's strings by key, from the .resx tables of the registered dictionaries, overridden
    /// by the strings the server sends.
    /// </summary>
    public interface ILocalizationService
    {
        /// <summary>
        /// The strings as members: Images.Some_Key is GetString("Some_Key").
        /// </summary>
        dynamic Images { get; }

        /// <summary>
        /// The string for the key, or the key itself when there is none; a missing key is logged
        /// unless logMissing is false (for text that may not be a key).
        /// </summary>
        string GetString(string key, bool logMissing = true);
        string Format(string key, params object[] args);
        /// <summary>
        /// Like Format, with each argument a key that is looked up first.
        /// </summary>
        string FormatAll(string key, params string[] argKeys);
        string FormatCount(string key, int count);
        string FormatList(IEnumerable<string> items);
        /// <summary>
        /// "Label:" through Common_PromptFormat; isText says the label is already text, not a key.
        /// </summary>
        string PromptString(string keyOrText, bool isText = false);
        string GetEnumString(Enum value);
        string GetEnumString<T>(T value) where T : Enum;
        string DateFormat(string key);
        string FormatDate(DateTime dt);
        string FormatTime(DateTime dt, bool addSeconds = false);
        string FormatTime(DateTime dt, string rscName, bool addSeconds = false, bool emptyIfInvalid = false);
        string FormatShortDateTime(DateTime dt, bool addSeconds = false, bool emptyIfInvalid = false);
        string FormatMinutes(int minutes);

        /// <summary>
        /// TStamp of the strings the server sent last; null when the app's own strings are used.
        /// </summary>
        string GetLocaleTimeStamp();
        void UpdateResources(ResourceDictionary resources);
        void InitDictionary();
        /// <summary>
        /// Writes every string, in the server's ResourceDictionary form, to a file in the public
        /// folder and returns its path.
        /// </summary>
        string CreateResourceFile();
    }
}
