using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Enums
{
   /// <summary>
   /// Serialized as digits 0 to 3 rather than names.
   /// </summary>
   public enum RouteLevel
   {
      [XmlEnum("0")]
      Route,

      [XmlEnum("1")]
      Stop,

      [XmlEnum("2")]
      Job,

      [XmlEnum("3")]
      Item
   }
}
