/*
 * Wraps a list of taxes that XML writes as repeated Tax elements. It provides an Add that creates
 * the list on first use, a HasData test that is false for null or empty, and a Clone that copies
 * each rate and code.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models
{
   public class Taxes
   {
      public Taxes()
      {
         // for XMLization
      }

      public Taxes(List<Tax> taxList)
      {
         List = taxList;
      }

      [XmlElement(ElementName = "Tax", Form = XmlSchemaForm.Unqualified)]
      public List<Tax> List { get; set; }

      public bool HasData => (List != null) && (List.Count > 0);

      public void Add(Tax tax)
      {
         if (List == null)
            List = new List<Tax>();
         List.Add(tax);
      }

      public static Taxes Parse(string rates, string codes)
      {
         var taxes = (Taxes)null;
         // Unlike UnitOfMeasureQtys.Parse, a null or empty rate string gives null, not an empty
         // wrapper. A null code string becomes empty, so every tax is left without a code.
         if (!string.IsNullOrEmpty(rates))
            taxes = new Taxes {List = Tax.BuildList(rates, codes ?? "")};
         return taxes;
      }

      public static Taxes Clone(Taxes src)
      {
         Taxes cloned = null;
         if (src != null)
         {
            cloned = new Taxes();
            if (src.List != null)
            {
               foreach (var tax in src.List)
               {
                  cloned.Add(new Tax
                     {
                        Rate = tax.Rate,
                        Code = tax.Code
                     });
               }
            }
         }
         return cloned;
      }
   }
}
