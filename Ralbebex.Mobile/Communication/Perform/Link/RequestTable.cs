/*
 * Names one table that a request asks for; Name is written as an XML attribute.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Communication.Perform.Link
{
    public class RequestTable
    {
        [XmlAttribute]
        public string Name { get; set; }
    }
}
