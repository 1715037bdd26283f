/*
 * Maps the XML reply of an image upload service. The Response root holds host, service, version,
 * transaction id, url and error detail elements, an optional ProcessingLog describing origin,
 * content type, sender and recipient, and an optional pages element with its own url and its
 * number and tid attributes. Xsi and Xsd bind the xmlns:xsi and xmlns:xsd namespace declarations
 * on the root. Two helpers turn a parsed reply into results: ImageError reports a failure message,
 * and GetImageAuthTicketFromURL pulls the authTicket query parameter out of the returned url.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Communication.Messages
{
    /// <remarks/>
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(ElementName = "ProcessingLog")]
    public class ImageServerProcessingLog
    {
        /// <remarks/>
        [XmlElementAttribute(ElementName = "error")]
        public string Error { get; set; }

        /// <remarks/>
        [XmlElementAttribute(ElementName = "originType")]
        public string OriginType { get; set; }

        /// <remarks/>
        [XmlElementAttribute(ElementName = "origin")]
        public string Origin { get; set; }

        /// <remarks/>
        [XmlElementAttribute(ElementName = "contentType")]
        public string ContentType { get; set; }
        

        /// <remarks/>
        [XmlElementAttribute(ElementName = "imageFunction")]
        public string ImageFunction { get; set; }

        /// <remarks/>
        [XmlElementAttribute(ElementName = "sender")]
        public string Sender { get; set; }

        /// <remarks/>
        [XmlElementAttribute(ElementName = "recipient")]
        public string Recipient { get; set; }

        /// <remarks/>
        [XmlElementAttribute(ElementName = "created")]
        public string Created { get; set; }
    }

    /// <remarks/>
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(ElementName = "pages", IsNullable = true)]
    public class ImageServerPages
    {
        /// <remarks/>
        [XmlElementAttribute(ElementName = "url")]
        public string Url { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute(AttributeName = "number")]
        public string Number { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute(AttributeName = "tid")]
        public string Tid { get; set; }
    }

    /// <remarks/>
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true)]
    [XmlRootAttribute(ElementName="Response", IsNullable=false)]
    public class ImageServerResponse
    {
        /// <remarks/>
        [XmlElementAttribute(ElementName="host")]
        public string Host { get; set; }
        
        /// <remarks/>
        [XmlElementAttribute(ElementName="service")]
        public string Service { get; set; }
        
        /// <remarks/>
        [XmlElementAttribute(ElementName="version")]
        public string Version { get; set; }
        
        /// <remarks/>
        [XmlElementAttribute(ElementName="tid")]
        public string Tid { get; set; }
        
        /// <remarks/>
        [XmlElementAttribute(ElementName="url")]
        public string Url { get; set; }
        
        /// <remarks/>
        [XmlElementAttribute(ElementName="error_detail")]
        public string ErrorDetail { get; set; }
        
        /// <remarks/>
        [XmlElementAttribute(ElementName="ProcessingLog")]
        public ImageServerProcessingLog ProcessingLog { get; set; }
        
        /// <remarks/>
        [XmlElementAttribute(ElementName="pages")]
        public ImageServerPages Pages { get; set; }
        
        /// <remarks/>
        [XmlAttributeAttribute(AttributeName="xsi", Namespace="http://www.w3.org/2000/xmlns/")]
        public string Xsi { get; set; }
        
        /// <remarks/>
        [XmlAttributeAttribute(AttributeName="xsd", Namespace="http://www.w3.org/2000/xmlns/")]
        public string Xsd { get; set; }

        /// <summary>
        /// Treats the reply as failed only when there is error text and no url. For example,
        /// ErrorDetail "timeout" with an empty Url returns "timeout". The same ErrorDetail
        /// alongside a url returns null, as does a reply with no error text.
        /// </summary>
        public string ImageError()
        {
            if (!string.IsNullOrWhiteSpace(this.ErrorDetail) && string.IsNullOrWhiteSpace(this.Url))
                return this.ErrorDetail;
            return null;
        }

        public string GetImageAuthTicketFromURL()
        {
            // A null or empty Url returns null without parsing. A whitespace-only, relative or
            // malformed Url reaches the Uri constructor, which throws UriFormatException.
            if (!string.IsNullOrEmpty(Url))
            {
                var imgUri = new Uri(Url);
                // Reads authTicket from the decoded query string. For a url ending in
                // ?authTicket=abc&page=1 it returns abc, and it returns null when the parameter is
                // absent.
                return System.Web.HttpUtility.ParseQueryString(imgUri.Query).Get("authTicket");
            }
            return null;
        }
    }
}
