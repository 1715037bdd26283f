/*
 * Event data for a successful login: an IsFromOutside flag from the constructor, plus an optional
 * string property bag created on the first AddProperty call.
 */
using System;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Core.Events
{
    public class LoginSuccessfulEventArgs: EventArgs
    {
        public bool IsFromOutside { get; set; }

        // additional fields can be added
        private Dictionary<string, string> properties;

        /// <summary>
        /// Ignores null keys and stores a null value as an empty string; Dictionary.Add throws
        /// ArgumentException when the key is already present.
        /// </summary>
        public void AddProperty(string key, string value)
        {
            if (key != null)
            {
                if (properties == null)
                {
                    properties = new Dictionary<string, string>();
                }
                properties.Add(key, value ?? "");
            }
        }

        /// <summary>
        /// With no properties added it returns an empty string. Once any property exists, a missing
        /// key makes TryGetValue set value to null. For example, after AddProperty("a", "b"),
        /// GetProperty("x") returns null.
        /// </summary>
        public string GetProperty(string key)
        {
            var value = "";
            properties?.TryGetValue(key, out value);
            return value;
        }

        public LoginSuccessfulEventArgs(bool isFromOutside)
        {
            IsFromOutside = isFromOutside;
        }
    }
}
