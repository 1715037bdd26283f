using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Communication.Messages
{
    /// <remarks/>
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", ElementName = "wGlnResponse", IsNullable = false)]
    public class LogoutResponse : BaseGroupResponse
    {
       

    }




}
