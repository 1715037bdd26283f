/*
 * Records the stop and job that a job depends on, by key and id, using the SKey, SId, JKey and JId
 * attributes, and is stored in the Dependency table.
 */
using System;
using System.Xml.Serialization;
using GARVEVEX.Foundation.Core.Models;
using SQLite;
using System.Xml.Schema;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    [Table("Dependency")]
    public class RouteDependency : OwnedEntityBase, IComparable
    {
        [XmlAttribute("SKey")]
        public string DepStopKey { get; set; }

        [XmlAttribute("SId")]
        public string DepStopId { get; set; }

        [XmlAttribute("JKey")]
        public string DepJobKey { get; set; }

        [XmlAttribute("JId")]
        public string DepJobId { get; set; }

        /// <summary>
        /// Orders dependencies by DepStopId alone; null or any other type returns -1 instead of
        /// throwing.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is RouteDependency)
            {
                return DepStopId.CompareTo((obj as RouteDependency).DepStopId);
            }
			return -1;
        }
    }
}
