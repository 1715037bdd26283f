/*
 * Lists reason kinds that XML holds as the numeric strings 0 to 5. Aliases such as None, Arrive
 * and TripRejectStop share those values, and Accepted and Exception take explicit numbers with no
 * XmlEnum name.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Enums
{
   public enum ReasonType
   {
      [XmlEnum("0")]
      Undefined,
      None = Undefined,

      [XmlEnum("1")]
      Close,

      [XmlEnum("2")]
      Void,

      [XmlEnum("3")]
      ArriveTime,
      StopEarlyArrived = ArriveTime,
      Arrive = ArriveTime,

      [XmlEnum("4")]
      SignatureOverride,
      OverrideSignature = SignatureOverride,
      AcceptedWithNote = SignatureOverride,

      [XmlEnum("5")]
      Reject,
      TripRejectStop = Reject,
      // Values that only callers name.
      Accepted = 6,
      Exception = 8,
   }
}
