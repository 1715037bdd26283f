/*
 * Name/value pair owned by another entity, read from the XML attributes Name and Value and ordered
 * by name.
 */
using GARVEVEX.Foundation.Core.Models;
using System;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class Extension : OwnedEntityBase, IComparable
    {
        [XmlAttribute("Name")]
        public string ExtensionName { get; set; }
        [XmlAttribute("Value")]
        public string Value { get; set; }

        /// <summary>
        /// Orders by name using the string's culture-aware comparison; any object of another type
        /// yields -1.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is Extension)
            {
                return this.ExtensionName.CompareTo((obj as Extension).ExtensionName);
            }
            return -1;
        }
    }
}
