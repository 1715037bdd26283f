/*
 * Event payloads for login outcomes. Success args carry whether the login came from outside, plus
 * an optional string property bag. Failure args carry an internal-error flag, an SSO-timeout flag
 * or an error message.
 */
using System;
using System.Collections.Generic;

namespace GARVEVEX.Foundation.Comms.Events
{
    public class LoginSuccessfulEventArgs : EventArgs
    {
        public bool IsFromOutside { get; set; }
        private Dictionary<string, string> properties;

        public LoginSuccessfulEventArgs(bool isFromOutside)
        {
            IsFromOutside = isFromOutside;
        }
        
        public void AddProperty(string key, string value)
        {
            if (key != null)
            {
                // The dictionary is created only when the first non-null key arrives, so args that
                // never receive a property hold no dictionary.
                if (properties == null)
                {
                    properties = new Dictionary<string, string>();
                }

                // Dictionary.Add throws when a key is added twice. A null value is stored as an
                // empty string.
                properties.Add(key, value ?? "");
            }

        }
        
        public string GetProperty(string key)
        {
            string value = "";
            if (properties != null)
            {
                // A missing key, or no properties at all, both yield an empty string. Once
                // properties exist, a null key makes TryGetValue throw.
                if (!properties.TryGetValue(key, out value))
                {
                    value = "";
                }
            }

            return value;
        }
    }
    
    public class LoginUnsuccessfulEventArgs : EventArgs
    {
        public bool IsInternalError { get; set; }
        public bool IsSsoTimeout { get; set; }
        public string ErrMsg { get; set; }

        public LoginUnsuccessfulEventArgs(bool isInternalError)
        {
            IsInternalError = isInternalError;
        }

        /// <summary>
        /// This constructor leaves IsInternalError false. IsSsoTimeout is only ever set through its
        /// property.
        /// </summary>
        public LoginUnsuccessfulEventArgs(string errMsg)
        {
            ErrMsg = errMsg;
        }
    }
}
