/*
 * Carries filled form data for a message: form and stop ids plus plain and repeatable fields, with
 * the route level kept in the inherited LCode string.
 */
namespace Ralbebex.Mobile.Routing.Messages
{
	using System.Linq;
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using System;

	using Ralbebex.Mobile.Routing.Model.Enums;
	using Ralbebex.Mobile.Communication.Messages;

	using GARVEVEX.Foundation.Core.Utils;

	public class MessageFieldDatasElement : FieldDataElementBase
	{
		[XmlIgnore]
		public RouteLevel RouteLevel
		{
			// This property is not serialized; it reads LCode, and a code that does not parse
			// gives RouteLevel.Unknown.
			get { return EnumUtil.Parse(LCode, RouteLevel.Unknown); }
			// Stores the numeric value of the enum, so a level of 2 is written as "2".
			set { LCode = Convert.ToString((int)value); }
		}

		[XmlAttribute]
		public string FormId { get; set; }

		[XmlAttribute]
		public string StopId { get; set; }

		[XmlElement("RField")]
		public List<MessageRepeatableFieldElement> RFields { get; set; }

		[XmlElement("Field")]
		public List<MessageFieldElement> Fields { get; set; }

        /// <summary>
        /// Both checks are false for a null list as well as an empty one.
        /// </summary>
        public bool HasFields => Fields?.Any() == true;
        public bool HasRFields => RFields?.Any() == true;
    }
}
