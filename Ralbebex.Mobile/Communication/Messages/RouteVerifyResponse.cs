using System.CodeDom.Compiler;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Communication.Messages
{
    /// <remarks/>
    public class RouteVerifyResponse : BaseGroupResponse
    {

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string MissingRoutes { get; set; }
    }
}
