/*
 * Names one table reported as updated in PLSyncErrorResponse; Name is written as an XML attribute.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Communication.Perform.Link
{
    public class UpdatedTable
    {
        [XmlAttribute]
        public string Name { get; set; }
    }
}
