/*
 * Describes one route template from a RouteTemplate element with its Id, Key and TransferSubOrgKey
 * attributes, and sorts templates by the Id attribute.
 */
using System;
namespace Ralbebex.Mobile.Core.Messages
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", ElementName="RouteTemplate", IsNullable=false)]
    public partial class SyncResponseRouteTemplate : IComparable
    {
        [System.Xml.Serialization.XmlAttributeAttribute("Id")]
        public string RouteTemplateId { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Key { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TransferSubOrgKey { get; set; }

        public int CompareTo(object obj)
        {
            var item = obj as SyncResponseRouteTemplate;
            if (item != null)
            {
                // Uses the culture-sensitive string comparison of ids, so "10" sorts before "9";
                // null or another type throws ArgumentException.
                return this.RouteTemplateId.CompareTo(item.RouteTemplateId);
            }
            else
            {
                throw new ArgumentException("not supported (User)");
            }
        }
    }

}
