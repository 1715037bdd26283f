/*
 * Names four levels, Route, Stop, Job and Item, each with alias names sharing its value.
 */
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
      /// <summary>
      /// These aliases all equal 0, so a switch cannot case two of them and ToString may return any
      /// of these names.
      /// </summary>
      RouteLevel = Route,
      CoreRoute = Route,
      Trip = Route,
      RL_Transfer = Route,

      [XmlEnum("1")]
      Stop,
      STOP = Stop,
      StopLevel = Stop,
      RL_Location = Stop,

      [XmlEnum("2")]
      Job,
      JobLevel = Job,

      [XmlEnum("3")]
      Item,
      ItemLevel = Item,
      ITEM_SERVICE = Item,
      RL_ItemDetail = Item,
      Service = Item,
      // Values that only callers name.
      Unknown = 4,
      Undefined = Unknown,
      /// <summary>
      /// With no XmlEnum attribute, XmlSerializer writes this member's name rather than a digit,
      /// and 5 is left unnamed.
      /// </summary>
      LEVEL_CARD = 6,
      OnGeoCompleted = 7,
      OnTripComplete = 8,
      FormStop = 9,
      RouteFormStop = 10,
   }
}
