/*
 * Holds a table name with a list of integer Guid–Luid pairs, serialized as XML.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Communication.Perform.Link
{
    public class GuidLuidMap
    {
        public string TableName { get; set; }
        public List<GuidLuidPair> GuidLuidPairs { get; set; }
    }
}
