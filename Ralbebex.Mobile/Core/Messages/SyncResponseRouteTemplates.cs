/*
 * Wraps the RouteTemplate elements under a RouteTemplates root along with its MaxSelectionCount
 * and TStamp attributes.
 */
using System.Collections.Generic;
namespace Ralbebex.Mobile.Core.Messages
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", ElementName="RouteTemplates", IsNullable=false)]
    public partial class SyncResponseRouteTemplates : Interfaces.ISyncResponseList
    {
        [System.Xml.Serialization.XmlElementAttribute("RouteTemplate", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<SyncResponseRouteTemplate> RouteTemplate { get; set; }

        /// <summary>
        /// Read as xs:int; if the attribute is missing, the property stays at 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="int")]
        public int MaxSelectionCount { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TStamp { get; set; }

        /// <summary>
        /// False when the list is null or empty, whatever MaxSelectionCount holds.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasData { get { return RouteTemplate != null && RouteTemplate.Count > 0; } }
    }
}
