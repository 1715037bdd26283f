/*
 * Holds one wireless text message in XML form. Every field is a string serialized as an attribute
 * of the same name, so timestamps and identifiers travel as text unchanged. A null property is
 * left out of the element.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Communication.Messages
{
    /// <summary>
    /// A wireless text message
    /// </summary>
    public class MLTextElement
    {
		[XmlAttribute]
		public string wGlnGuid { get; set; }
        
		[XmlAttribute]
        public string DriverKey { get; set; }
        
		[XmlAttribute]
        public string OrgId { get; set; }
        
		[XmlAttribute]
        public string TStamp { get; set; }

        [XmlAttribute]
        public string Subject { get; set; }

		[XmlAttribute]
        public string Body { get; set; }
        
		[XmlAttribute]
        public string MessageKey { get; set; }
        
        [XmlAttribute]
        public string MessageId { get; set; }

        [XmlAttribute]
        public string SenderId { get; set; }

        [XmlAttribute]
        public string SenderName { get; set; }
    }
}
