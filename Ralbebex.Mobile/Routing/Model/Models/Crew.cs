/*
 * A crew record keyed by CrewKey, with a modification time, name and role stored as XML
 * attributes, and ordered by CrewKey.
 */
using System;

using GARVEVEX.Foundation.Core.Models;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class Crew: EntityBase, IComparable
    {
        [XmlAttribute]
        public string CrewKey { get; set; }

        [XmlAttribute("Modified", DataType = "dateTime")]
        public DateTime Modified { get; set; }

        [XmlAttribute]
        public string CrewName { get; set; }

        [XmlAttribute]
        public string CrewRole { get; set; }

        /// <summary>
        /// Any argument that is not a Crew, null included, returns -1, so this instance sorts
        /// first.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is Crew)
            {
                return this.CrewKey.CompareTo((obj as Crew).CrewKey);
            }
            return -1;
        }
    }
}
