using System.Xml.Serialization;
using Xi = System.Xml.Serialization;

namespace Ralbebex.Mobile.Communication.Messages
{
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.18020")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
  [System.Xml.Serialization.XmlRootAttribute(Namespace="", ElementName="wGlnResponse", IsNullable=false)]
  public class TrackingGpsResponse : BaseGroupResponse {
  }
}
