/*
 * Holds one scan key setting: a key, a contained value and an item-level flag; Undefined is true
 * when Key is null or empty.
 */
using System;

namespace Ralbebex.Mobile.Core.Models
{
    public class ScanKeyConfiguration
    {
        public string Key { get; set; }
        public string ContainedValue { get; set; }
        public bool IsItemLevel
        {
            get;
            set;
        }

        public bool Undefined
        {
            get
            {
                return String.IsNullOrEmpty(Key);
            }
        }
    }
}
