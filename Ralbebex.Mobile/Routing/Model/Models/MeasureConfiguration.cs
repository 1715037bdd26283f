/*
 * Describes measure configuration entries read from XML, each a repeated "Measure" element with a
 * level, id, key and name, stored through SQLite in the "MeasureConfiguration" table. After
 * loading, Initialize links the wrapper to its Route; that link is excluded from XML, SQLite and
 * JSON.
 */
using System;
using System.Collections.Generic;
using GARVEVEX.Foundation.Core.Models;
using SQLite;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class MeasureConfiguration 
    {
        //      This is purely so that the XmlSerializer knows exactly what to call
        //      the node which needs to be a List but but have repeating Element nodes, 
        //      unqualified.
        [XmlElement("Measure", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<MeasureConfigurationItem> MeasureConfigurationItems { get; set; }


		[XmlIgnore]
	    [Ignore]
		[JsonIgnore]
        public Route OwnerRoute 
		{
			get;
			set;
		}

		public void Initialize( Route ownerRoute )
		{
            OwnerRoute = ownerRoute;
        }

    }

	[Table( "MeasureConfiguration" )]
	public class MeasureConfigurationItem : 
		EntityBase
	    , IComparable
	{
        [XmlAttribute( "Level", DataType = "int" )]
        public int Level	{ get; set; }

        [XmlAttribute("mId")]
        public string MeasureId { get; set; }

        [XmlAttribute("Key")]
        public string Key { get; set; }

        [XmlAttribute("Name")]
        public string Name { get; set; }

        /// <summary>
        /// Orders by MeasureId using the culture-sensitive string.CompareTo. Any other object,
        /// including null, throws ArgumentException instead of returning a value.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is MeasureConfigurationItem)
            {
                MeasureConfigurationItem m = obj as MeasureConfigurationItem;
                return MeasureId.CompareTo(m.MeasureId);
            }
            throw new ArgumentException("not supported Measure configuration");
        }
    }
}
