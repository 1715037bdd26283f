/*
 * Start-trip response read from root element wGlnResponse with an explicitly empty namespace. It
 * keeps only the OrgId, Res and Type attributes as strings. XmlSerializer skips any other
 * attributes or elements in the reply instead of failing on them.
 */
using Ralbebex.Mobile.Communication.Interfaces;
using System;
using Ralbebex.Mobile.Routing.Model.Models;

namespace Ralbebex.Mobile.Routing.Messages
{
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", ElementName="wGlnResponse", IsNullable=false)]
    public class StartTripResponse: IResponse
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OrgId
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
        public string Type
        {
            get;
            set;
        }
    }
}
