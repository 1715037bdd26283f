/*
 * A PLMessage subtype adding ReqTime, serialized as an XML attribute.
 */
using System;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Communication.Perform.Link
{
    public class PLBaseRequest : PLMessage
    {
        [XmlAttribute]
        public DateTime ReqTime { get; set; }
    }
}
