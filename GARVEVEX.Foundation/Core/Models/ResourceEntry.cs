/*
 * One resource stored as the XML attributes ID, Value and SuggestedLength, all kept as strings.
 */
using System.Xml.Serialization;

namespace GARVEVEX.Foundation.Core.Models
{
	[XmlType(AnonymousType = true)]
	public class ResourceEntry
	{

		[XmlAttribute]
		public string ID { get; set; }

		[XmlAttribute]
		public string Value { get; set; }

		[XmlAttribute]
		public string SuggestedLength { get; set; }
	}
}
