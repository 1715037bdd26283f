/*
 * One Guid–Luid integer pair. Both values serialize as XML attributes, not as child elements.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Communication.Perform.Link
{
    public class GuidLuidPair
    {
        [XmlAttribute]
        public int Guid { get; set; }
        [XmlAttribute]
        public int Luid { get; set; }
    }
}
