using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GARVEVEX.Foundation.Core.Extensions;

namespace Ralbebex.Mobile.Ui.FieldData.ViewModels
{
    // It is necessary to store all values or keys as escaped values intern because they can possibly contain a 
    // delimiter or separator which is not allowed, because most of the times the delimiters and separator
    // are used for the parsing.
    // Therefore all getter and setter need to call an (un)escaped function.
    public class ComboBoxDataDictionary : Dictionary<string, List<string>>
    {
        #region Properties

        /// <summary>
        /// Held in Regex.Escape form so it can be spliced straight into split, lookbehind and
        /// character-class patterns; the public getter returns the unescaped text.
        /// </summary>
        private string _delimiter;

        // Load delimiter with automatic escaping char conversion
        public string Delimiter
        {
            get { return Regex.Unescape(_delimiter); }
            set { _delimiter = Regex.Escape(value); }
        }

        private string _separator;

        // Load separator with automatic escaping char conversion
        public string Separator
        {
            get { return Regex.Unescape(_separator); }
            set { _separator = Regex.Escape(value); }
        }

        private string _serialSeparator;

        // Load serialSeparator with automatic escaping char conversion
        public string SerialSeparator
        {
            get { return Regex.Unescape(_serialSeparator); }
            set { _serialSeparator = Regex.Escape(value); }
        }

        private string _escapeCharacter;

        // Load escape character with automatic escaping char conversion
        public string EscapeCharacter
        {
            get { return Regex.Unescape(_escapeCharacter); }
            set
            {
                _escapeCharacter = Regex.Escape(value);
                // Rebuilt on every set, so the split patterns always use the current escape
                // character. With the default "/" the pattern is (?<!/), which skips any delimiter
                // preceded by "/".
                SplitSkipper = new Regex("(?<!" + _escapeCharacter + ")");
            }
        }

        // Regex pattern extended by an escape character exception (does not match the character combination)
        // REGEX: (?<!escapeCharacter)
        public Regex SplitSkipper { get; internal set; }

        // All available delimiters and escape characters with applied regex "split skipper"
        private string DelimiterWithoutEscape => SplitSkipper?.ToString() + _delimiter;
        /// <summary>
        /// Example with defaults: (?&lt;!/)= splits "a=b" but leaves "a/=b" as one token for
        /// RemoveEscapeChars to clean up later.
        /// </summary>
        private string SeparatorWithoutEscape => SplitSkipper?.ToString() + _separator;
        private string SerialSeparatorWithoutEscape => SplitSkipper?.ToString() + _serialSeparator;

        /// <summary>
        /// Escaped forms, used both as a character class in AddEscapeChar and as lookaheads in
        /// RemoveEscapeChars.
        /// </summary>
        private string[] AllDelimitersAndSeparators => new[] { _delimiter, _separator, _serialSeparator };

        #endregion Properties

        /// <summary>
        /// The escape character is set last because its setter builds SplitSkipper, which the
        /// *WithoutEscape patterns need before any Add.
        /// </summary>
        public ComboBoxDataDictionary()
        {
            // Set default values
            Delimiter = "&";
            Separator = "=";
            SerialSeparator = ";";
            EscapeCharacter = "/";
        }

        // Add key value pair by serialized string
        public void Add(string serializedKVPairs)
        {
            // Load serialized string into dictionary
            foreach (var split in Regex.Split(serializedKVPairs, DelimiterWithoutEscape)
                .Select(kvPair => Regex.Split(kvPair, SeparatorWithoutEscape)))
            {
                // Each split is a key at [0] and an optional raw value string at [1]; any extra
                // unescaped separators add parts past [1], which are dropped.
                Add(split);
            }
        }

        // Add key value pair by string array
        public void Add(string[] pairToBeAdded)
        {
            // Take the key from position 0 and the value from position 1
            Add(new KeyValuePair<string, string>(
                key: pairToBeAdded.ElementAtOrDefault(0),
                value: pairToBeAdded.ElementAtOrDefault(1)
            ));
        }

        // Add key value pair by KV-pair
        public void Add(KeyValuePair<string, string> pairToBeAdded)
        {
            // Check if string is empty, add empty list to values
            var newValues = string.IsNullOrEmpty(pairToBeAdded.Value) ? new List<string>() :
                // Split values by serial-separator and add it to the KVP
                Regex.Split(pairToBeAdded.Value, SerialSeparatorWithoutEscape).ToList();

            // Values are still escaped at this point; unescaping happens in the list overload so
            // every Add path gets it.
            Add(new KeyValuePair<string, List<string>>(pairToBeAdded.Key, newValues));
        }

        // Add serialized pair key/values
        public void Add(KeyValuePair<string, List<string>> pairToBeAdded)
        {
            // Remove escape character
            var unescapedNewPair = new KeyValuePair<string, List<string>>(
                key: RemoveEscapeChars(pairToBeAdded.Key),
                value: pairToBeAdded.Value.Select(v => RemoveEscapeChars(v)).ToList()
            );

            // Only pairs with a key are added
            if (!string.IsNullOrEmpty(unescapedNewPair.Key))
            {
                // Add values to existing KVP with the same key
                if (ContainsKey(unescapedNewPair.Key))
                {
                    // A repeated key appends its values instead of replacing them, so "k=a&k=b"
                    // gives k -> [a, b].
                    this[unescapedNewPair.Key].AddRange(unescapedNewPair.Value);
                    return;
                }
                // Create new KVP, there is no one with the same key yet
                Add(unescapedNewPair.Key, unescapedNewPair.Value);
            }
        }

        #region Getter

        /// <summary>
        ///  Get joined value of key.
        ///  The multiple values of the same key will be connect by a serial - (Usually: ";")
        /// </summary>
        /// <param name="key"></param>
        /// <param name="addEscapeChar"></param>
        /// <returns></returns>
        public string GetValueSerialized(string key, bool addEscapeChar = false)
        {
            // Throws KeyNotFoundException when the key is absent.
            var values = !addEscapeChar ? this[key]
                : this[key].Select(val => AddEscapeChar(val));

            // Example with defaults and escaping: ["a;b", "c"] becomes "a/;b;c".
            return string.Join(SerialSeparator, values);
        }

        /// <summary>
        /// Puts the escape character in front of every delimiter, separator or serial separator, so
        /// the output splits back into the same values.
        /// </summary>
        private string AddEscapeChar(string input)
        {
            // Match every character within the delimiters
            return Regex.Replace(input, $"[{string.Join("", AllDelimitersAndSeparators)}]", m =>
                // Add escape character before matched value
                Regex.Unescape($"{EscapeCharacter}{m.Value}")
            );
        }

        #endregion Getter

        #region Setter

        /// <summary>
        /// Replaces any existing list. The parts are not unescaped, unlike values added through
        /// Add.
        /// </summary>
        public void SetValueSerialized(string key, string values)
        {
            this[key] = Regex.Split(values, SerialSeparatorWithoutEscape).ToList();
        }
        #endregion Setter

        private string RemoveEscapeChars(string stringToRemoveEscapeCharsFrom)
        {
            // Example with defaults: /((?=&)|(?==)|(?=;)) removes a "/" only when a delimiter
            // follows it, so "a/;b" becomes "a;b" and "a/b" stays unchanged.
            var escapeCharWithDelimiters = EscapeCharacter + "(" + string.Join("|", AllDelimitersAndSeparators.Select(s => "(?=" + s + ")")) + ")";
            return Regex.Replace(stringToRemoveEscapeCharsFrom, escapeCharWithDelimiters, "");
        }
    }
}
