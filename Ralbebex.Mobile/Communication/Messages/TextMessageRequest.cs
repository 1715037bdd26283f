/*
 * Builds the MLW request for the TextMessage command, carrying route, subject, text and recipient
 * attributes on top of BaseRequest's header. The paired response type does not derive from
 * BaseResponse, so parsing it yields only the MLText element and none of the common response
 * attributes.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Communication.Messages
{
    /// <remarks/>
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(ElementName = "MLW", IsNullable = false)]
    public class TextMessageRequest : BaseRequest
    {
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string RouteId { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Subject { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Text { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string RecipientId { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string RecipientName { get; set; }

        /// <summary>
        /// Header attributes are stamped here. The message fields stay null until assigned, and
        /// null ones are omitted from the XML.
        /// </summary>
        public TextMessageRequest() : base(Commands.TextMessage) { }
    }

    /// <remarks/>
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(ElementName = "wGlnResponse", IsNullable = false)]
    public class TextMessageResponse
    {
        /// <remarks/>
        [XmlElementAttribute("MLText")]
        public MLTextElement MlText { get; set; }
    }
}
