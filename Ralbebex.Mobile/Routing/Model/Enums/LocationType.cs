/*
 * Lists location kinds that XML holds as numeric strings, where Depo, Customer and Address are
 * aliases sharing existing values.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Enums
{
   public enum LocationType
   {
      [XmlEnum("0")]
      DEPOT,
      Depo = DEPOT,

      [XmlEnum("1")]
      CUSTOMER,
      Customer = CUSTOMER,
      Address = CUSTOMER,

      [XmlEnum("99")]
      UNKNOWN = 99
   }
}
