/*
 * Adds a ParentCode attribute to the shared adjustment type, code and amount.
 */
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
   public class JobPaymentAdjustment : PaymentAdjustmentBase
   {
      [XmlAttribute]
      public string ParentCode { get; set; }
   }
}
