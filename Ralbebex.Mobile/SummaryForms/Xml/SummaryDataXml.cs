/*
 * Maps the SummaryData XML element, whose repeated SummaryForm children are read straight into
 * Forms with no wrapping list element.
 */
using GARVEVEX.Foundation.Core.Models;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.SummaryForms.Xml
{
    [XmlRoot(Namespace = "", ElementName = "SummaryData", IsNullable = false)]
    public class SummaryDataXml
    {
        [XmlElement("SummaryForm")]
        public List<SummaryFormXml> Forms { get; set; }
    }
}
