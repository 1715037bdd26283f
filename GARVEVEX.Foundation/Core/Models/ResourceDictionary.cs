/*
 * XML shape of one language's resource list, with language and TStamp attributes followed by
 * ResourceEntry elements and no wrapper element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GARVEVEX.Foundation.Core.Models
{
	[XmlType(AnonymousType = true)]
	public class ResourceDictionary
	{

		[XmlAttribute("language")]
		public string Language { get; set; }

		[XmlAttribute]
		public string TStamp { get; set; }

		[XmlElement("ResourceEntry")]
		public List<ResourceEntry> Entries;

	}
}
