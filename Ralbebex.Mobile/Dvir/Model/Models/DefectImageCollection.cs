/*
 * Wraps ImageServerMedia items so XML writes them as DefectImage elements under a DefectImages
 * root, outside SQLite storage.
 */
using GARVEVEX.Foundation.Core.Models;
using SQLite;
using System.Collections.Generic;
using System.Xml.Serialization;
using Ralbebex.Mobile.Core.Models;

namespace Ralbebex.Mobile.Dvir.Model.Models
{
    [XmlRoot(ElementName = "DefectImages")]
    public class DefectImageCollection
    {
        [Ignore]
        [XmlElement(ElementName = "DefectImage")]
        public List<ImageServerMedia> DefectImages { get; set; }
    }
}
