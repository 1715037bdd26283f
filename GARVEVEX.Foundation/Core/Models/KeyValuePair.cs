/*
 * Serializable string pair stored as a SQLite row, where Key is the primary key so each key
 * appears once per table.
 */
using System.Xml.Serialization;
using Newtonsoft.Json;
using SQLite;

namespace GARVEVEX.Foundation.Core.Models
{
    /// <summary>
    /// Serializable version of KeyValuePair
    /// </summary>
    public class KeyValuePair
    {
        [PrimaryKey]
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
