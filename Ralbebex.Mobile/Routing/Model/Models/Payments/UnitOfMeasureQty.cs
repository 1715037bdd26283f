/*
 * Pairs a unit-of-measure code with an integer quantity, both written as XML attributes.
 */
using System.Xml.Serialization;

using GARVEVEX.Foundation.Core.Models;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
   public class UnitOfMeasureQty : OwnedEntityBase
   {
      [XmlAttribute]
      public string Code { get; set; }

      [XmlAttribute(DataType = "int")]
      public int Qty { get; set; }
   }
}
