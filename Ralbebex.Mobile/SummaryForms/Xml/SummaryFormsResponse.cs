/*
 * Maps the wGlnResponse root element, whose SummaryData child element holds the summary forms.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.SummaryForms.Xml
{
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", ElementName = "wGlnResponse", IsNullable = false)]
    public class SummaryFormsResponse
    {
        public SummaryDataXml SummaryData { get; set; }
    }
}
