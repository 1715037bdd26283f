/*
 * Route response read from root element wGlnResponse. Header attributes arrive as plain strings,
 * RouteExists as an XML boolean, the route from the MLRoute child, and field data from a FieldData
 * element named after its property. The route model needs its own post-load step, so the
 * IXmlValidator hook OnXmlDeserialized must run after deserialization to pass that call on to the
 * route.
 */
using Ralbebex.Mobile.Communication.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.Xml;
using Ralbebex.Mobile.Routing.Model.Models;
using System;
using Ralbebex.Mobile.FieldData.Xml;

namespace Ralbebex.Mobile.Routing.Messages
{    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="wGlnResponse", IsNullable=false)]
    public class RequestRouteResponse : IResponse, IXmlValidator 
    {

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type
        {
            get;
            set;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OrgId
        {
            get;
            set;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UTCOffset
        {
            get;
            set;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Res
        {
            get;
            set;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TStamp
        {
            get;
            set;
        }

        /// <summary>
        /// With the XML boolean type, 'true', 'false', '1' and '0' all parse. The property stays
        /// false when the attribute is absent.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(DataType = "boolean")]
        public bool RouteExists { get; set; }
 
        /// <summary>
        /// Unqualified form means the MLRoute child is matched without a namespace prefix.
        /// </summary>
        [System.Xml.Serialization.XmlElement("MLRoute", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ralbebex.Mobile.Routing.Model.Models.Route Route
        {
            get;
            set;
        }

        public FieldDataXml FieldData
        {
            get;
            set;
        }

        /// <summary>
        /// A null Route casts to a null EntityBase, so the null-conditional skips the call when the
        /// reply had no MLRoute element.
        /// </summary>
        public void OnXmlDeserialized()
        {
            ((EntityBase)this.Route)?.OnXmlDeserialized();
        }

    }
}
