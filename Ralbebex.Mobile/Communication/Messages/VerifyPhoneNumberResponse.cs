/*
 * Reads the phone verification reply from a wGlnResponse root and adds nothing to BaseResponse. A
 * Res of 9 (MSG_ATTACHED) counts as valid alongside OK.
 */
using System.Xml.Serialization;
using Xi = System.Xml.Serialization;

using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Core.Messages;

namespace Ralbebex.Mobile.Communication.Messages
{
  [XmlType(AnonymousType = true)]
  [XmlRoot(Namespace = "", ElementName = "wGlnResponse", IsNullable = false)]
  public class VerifyPhoneNumberResponse : BaseResponse
  {
  }
}
