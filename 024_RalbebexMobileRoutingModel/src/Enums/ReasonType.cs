using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Enums
{
   /// <summary>
   /// Undefined is 0, the default for an unset field.
   /// </summary>
   public enum ReasonType
   {
      [XmlEnum("0")]
      Undefined,

      [XmlEnum("1")]
      Close,

      [XmlEnum("2")]
      Void,

      [XmlEnum("3")]
      ArriveTime,

      [XmlEnum("4")]
      SignatureOverride,

      [XmlEnum("5")]
      Reject
   }
}
