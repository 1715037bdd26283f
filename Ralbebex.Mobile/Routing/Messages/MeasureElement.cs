/*
 * Serializes measures grouped under a level code. Each Measures element carries an LCode and
 * repeated Measure entries with id, value, owner, parent and optional adjustments.
 */
using System.Xml.Serialization;
using Ralbebex.Mobile.Routing.MessageBuilders;

namespace Ralbebex.Mobile.Routing.Messages
{
	public class MessageMeasuresElement
	{
		/// <summary>
		/// Both constructors start with an empty list, so entries can be added at once. This one
		/// leaves LCode null, so the attribute is omitted.
		/// </summary>
		public MessageMeasuresElement()
		{
			Measures = new System.Collections.Generic.List<MessageMeasureElement>();
		}

		public MessageMeasuresElement(EntityType entityType)
		{
			// Stores the entity type as an integer string.
			LCode = entityType.ToIntString();
			Measures = new System.Collections.Generic.List<MessageMeasureElement>();
		}

		[XmlAttribute("LCode")]
		public string LCode { get; set; }

		[XmlElement("Measure")]
		public System.Collections.Generic.List<MessageMeasureElement> Measures { get; set; }
	}

	public class MessageMeasureElement
	{
		[XmlAttribute("mId")]
		public string MeasureId { get; set; }

		[XmlAttribute]
		public string Value { get; set; }

		[XmlAttribute]
		public string OwnerId { get; set; }

		[XmlAttribute]
		public string ParentId { get; set; }

		/// <summary>
		/// Each adjustment is written as a repeated Adjustment child. A null list writes none.
		/// </summary>
		[XmlElement("Adjustment")]
		public System.Collections.Generic.List<AdjustmentElement> Adjustments { get; set; }
	}
}
