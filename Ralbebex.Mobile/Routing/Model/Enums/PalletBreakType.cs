/*
 * Lists pallet break kinds that XML holds as 1, 2 or 3, with two alias names sharing the first two
 * values.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Enums
{
   public enum PalletBreakType
   {
      [XmlEnum("1")]
      Prompt = 1,
      PALLET_MAY_BE_BROKEN = Prompt,

      [XmlEnum("2")]
      Auto,
      OnStopInService = Auto,

      [XmlEnum("3")]
      Manual
   }
}
