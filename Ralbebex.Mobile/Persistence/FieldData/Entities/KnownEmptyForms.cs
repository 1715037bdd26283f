/*
 * Keeps an in-memory set of objects for each pair of form action and route level. Add fills it and
 * Check queries it. Both take the same lock, so concurrent calls do not corrupt the nested
 * dictionaries.
 */
using Ralbebex.Mobile.Routing.Model.Enums;
using System.Collections.Generic;

namespace Ralbebex.Mobile.Persistence.FieldData.Entities
{
    public class KnownEmptyForms
    {
        private Dictionary<string, Dictionary<RouteLevel, HashSet<object>>> knownEmptyForms = new Dictionary<string, Dictionary<RouteLevel, HashSet<object>>>();
        // An object used for synchronization
        private readonly object cacheLock = new object();

        /// <summary>
        /// Creates the inner dictionary and set on first use. Adding an object that is already
        /// present leaves the set unchanged. A null formAction throws from the dictionary.
        /// </summary>
        public void Add(string formAction, RouteLevel level, object obj)
        {
            lock (cacheLock)
            {
                if (!knownEmptyForms.ContainsKey(formAction))
                {
                    knownEmptyForms[formAction] = new Dictionary<RouteLevel, HashSet<object>>();
                }
                if (!knownEmptyForms[formAction].ContainsKey(level))
                {
                    knownEmptyForms[formAction][level] = new HashSet<object>();
                }
                knownEmptyForms[formAction][level].Add(obj);
            }
        }

        /// <summary>
        /// Returns false rather than throwing when the action or level was never added. Membership
        /// uses the object's Equals and GetHashCode, so only an equal object matches.
        /// </summary>
        public bool Check(string formAction, RouteLevel level, object obj)
        {
            lock (cacheLock)
            {
                if (knownEmptyForms.ContainsKey(formAction) && knownEmptyForms[formAction].ContainsKey(level))
                {
                    return knownEmptyForms[formAction][level].Contains(obj);
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
