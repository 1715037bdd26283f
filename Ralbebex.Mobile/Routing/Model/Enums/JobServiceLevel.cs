using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Enums
{
   /// <summary>
   /// The XML value is a digit from 0 to 2, not the name.
   /// </summary>
   public enum JobServiceLevel
   {
      /// <summary>
      /// Indicates that jobs have not been received from routing.
      /// </summary>
      [XmlEnum("0")]
      None,
      
      /// <summary>
      /// Indicates that jobs have been configured for the solution file.
      /// </summary>
      [XmlEnum("1")]
      Job,

      /// <summary>
      /// Indicates that items have been configured within the jobs of the solution file.
      /// </summary>
      [XmlEnum("2")]
      Item,
      Level2 = Item,
      // Values that only callers name.
      Urgent = 3,
   }
}
