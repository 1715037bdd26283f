/*
 * Response base that adds received and response timestamps, written as XML attributes next to
 * OrgId and MsgId.
 */
using System;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Communication.Perform.Link
{
    public class PLResponse : PLMessage
    {
        [XmlAttribute]
        public DateTime RcvdTime { get; set; }
        [XmlAttribute]
        public DateTime RespTime { get; set; }
    }
}
