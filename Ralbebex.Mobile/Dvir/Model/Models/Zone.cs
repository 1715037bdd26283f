/*
 * Models an inspection zone, stored in DVSC_Zone, with a name, ID, order, visit ID, active and
 * connector flags, and its inspection points. A wrapper list serializes zones as Zone elements.
 * Point lists travel only in XML. FromXml on the list and on a zone copies entries tagged with a
 * parent ID.
 */
using GARVEVEX.Foundation.Core.Models;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Dvir.Model.Models
{
    [XmlRoot(ElementName = "Zones")]
    public class ListZones
    {
        [Ignore]
        [XmlElement(ElementName = "Zone")]
        public List<Zone> Zones { get; set; }

        #region Transitory Methods

        /// <summary>
        /// Each zone is rebuilt through Zone.FromXml. A null Zones list makes Select throw
        /// ArgumentNullException.
        /// </summary>
        public ListZones FromXml(ListZones zones, string parentId)
        {
            return new ListZones
            {
                Zones = zones.Zones
                    .Select(o => new Zone().FromXml(o, parentId)).ToList()
            };
        }
        #endregion
    }

    [Table("DVSC_Zone")]
    public class Zone : EntityBase, IComparable
    {
        #region Transitory Properties
        [XmlIgnore]
        public string ParentId { get; set; }

        #endregion

        #region Serialized Properties

        [XmlAttribute("Name")]
        public string Name { get; set; }

        /// <summary>
        /// With no name given, the attribute takes the property name. The same applies to
        /// ZoneVisitId.
        /// </summary>
        [XmlAttribute]
        public bool IsZoneVisitIdEnabled { get; set; }

        [XmlAttribute]
        public string ZoneVisitId { get; set; }

        [XmlAttribute("ID")]
        public string ZoneId { get; set; }
        
        [XmlAttribute("ZoneOrder")]
        public string ZoneOrder { get; set; }

        [XmlAttribute("Active")]
        public bool ActiveZone { get; set; }

        [XmlAttribute("ConnectorAfter")]
        public bool IsConnectionAvailable { get; set; }

        /// <summary>
        /// Starts as a wrapper whose InspectionPoints list is null.
        /// </summary>
        [Ignore]
        [XmlElement(ElementName = "InspectionPoints")]
        public ListInspectionPoints ListInspectionPoints { get; set; } = new ListInspectionPoints();
        #endregion

        #region Transitory Methods
        /// <summary>
        /// Copies only the name, order, ID and parent ID. The copy gets a fresh, empty point
        /// wrapper, so points must be copied separately, for example with
        /// ListInspectionPoints.FromXml.
        /// </summary>
        public Zone FromXml(Zone zone, string parentId)
        {
            return new Zone
            {
                ParentId = parentId,
                Name = zone.Name,
                ZoneOrder = zone.ZoneOrder,
                ZoneId = zone.ZoneId
                
            };
        }
        #endregion

    }
}
