/*
 * Maps a SummaryForm XML element with its name, column limit, level, stop type, action and
 * condition attributes. Nested elements are not deserialized into Elements, which the serializer
 * ignores.
 */
using Ralbebex.Mobile.Routing.Model.Enums;
using GARVEVEX.Foundation.Core.Models;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.SummaryForms.Xml
{
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", ElementName = "SummaryForm", IsNullable = false)]
    public class SummaryFormXml
    {
        [XmlAttribute]
        public string Name { get; set; }
        [XmlAttribute(DataType = "int")]
        public int MaxColumns { get; set; }
        [XmlAttribute]
        public int Level { get; set; }
        /// <summary>
        /// The XML carries the stop type as text in StopTypeText, and this property converts it to
        /// the enum. Null or empty text gives StopTypes.NONE, "3" gives (StopTypes)3, and
        /// non-numeric text makes int.Parse throw. Setting the property writes the enum's integer
        /// back as text.
        /// </summary>
        [XmlIgnore]
        public StopTypes StopType
        {
            get
            {
                if (string.IsNullOrEmpty(StopTypeText))
                    return StopTypes.NONE;
                return (StopTypes)int.Parse(StopTypeText);
            }
            set
            {
                StopTypeText = ((int)value).ToString();
            }
        }
        [XmlAttribute("StopType")]
        public string StopTypeText { get; set; }
        [XmlAttribute]
        public string Action { get; set; }
        [XmlAttribute]
        public string ConditionExpression { get; set; }
        [XmlIgnore]
        public List<SummaryFormElement> Elements { get; set; }
    }
}
