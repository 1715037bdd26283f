/*
 * Holds name/value properties serialized as Property elements under Properties, and looks one up
 * as a boolean.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Utils;
using GARVEVEX.Foundation.Core.Utils;
using Newtonsoft.Json;

namespace Ralbebex.Mobile.Dvir.Model.Models
{
    [XmlRoot(ElementName = "Properties")]
    public class InspectionProperties
    {
        [XmlElement(ElementName = "Property")]
        public List<InspectionProperty> InspectionProperty { get; set; }

        /// <summary>
        /// Takes the first property whose non-null name converts to configProp, using Unknown as
        /// the fallback. A null list, no match, or a value that bool.TryParse rejects (for example
        /// "yes") all give false.
        /// </summary>
        public bool GetBoolProperty(ModelEnums.OrgConfig configProp)
        {
            String propVal = InspectionProperty?.Where(p => p.Name != null && EnumUtil.ToEnum<ModelEnums.OrgConfig>(p.Name, ModelEnums.OrgConfig.Unknown) == configProp).FirstOrDefault()?.Value;
            return bool.TryParse(propVal, out bool boolVal) ? boolVal : false;
        }
    }

    [XmlRoot(ElementName = "Property")]
    public class InspectionProperty
    {
        [XmlAttribute(AttributeName = "Name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "Value")]
        public string Value { get; set; }
    }
}
