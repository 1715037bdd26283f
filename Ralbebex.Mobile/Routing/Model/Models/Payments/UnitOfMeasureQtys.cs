/*
 * Collects unit-of-measure quantities for a product, built either with Add or by Parse from a
 * comma-separated code,quantity string. Clone copies each code and quantity into new objects.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
   public class UnitOfMeasureQtys
   {
      public UnitOfMeasureQtys()
      {
         // for XMLization
      }

      public UnitOfMeasureQtys(List<UnitOfMeasureQty> list)
      {
         List = list;
      }

      [XmlElement(ElementName = "UnitOfMeasureQty", Form = XmlSchemaForm.Unqualified)]
      public List<UnitOfMeasureQty> List { get; set; }

      public bool HasData => (List != null) && (List.Count > 0);

      /// <summary>
      /// Call here to add a new Unit-Of-Measure quantity
      /// </summary>
      public void Add(UnitOfMeasureQty uomQty)
      {
         if (List == null)
            List = new List<UnitOfMeasureQty>();
         List.Add(uomQty);
      }

      public static UnitOfMeasureQtys Parse(string uomQtys)
      {
         // Never returns null: a null or empty input yields a wrapper whose list is still null.
         var list = new UnitOfMeasureQtys();
         if (!string.IsNullOrEmpty(uomQtys))
         {
            var uoms = uomQtys.Split(',');
            // Reads the input in pairs, so "CS,4,EA,0,BX,x,PK" keeps only CS 4. The zero and
            // non-numeric quantities are dropped and the unpaired trailing PK is ignored.
            for (var i = 0; i + 1 < uoms.Length; i += 2)
            {
               var qty = 0;
               // TryParse uses the current culture and accepts surrounding spaces, but the code
               // part is stored exactly as split.
               if (int.TryParse(uoms[i + 1], out qty) && qty > 0)
                  list.Add(new UnitOfMeasureQty {Code = uoms[i], Qty = qty});
            }
         }
         return list;
      }

      public static UnitOfMeasureQtys Clone(UnitOfMeasureQtys src)
      {
         UnitOfMeasureQtys cloned = null;
         if (src != null)
         {
            cloned = new UnitOfMeasureQtys();
            if (src.List != null)
            {
               foreach (var uomQty in src.List)
               {
                  cloned.Add(new UnitOfMeasureQty
                  {
                     Code = uomQty.Code,
                     Qty = uomQty.Qty
                  });
               }
            }
         }
         return cloned;
      }
   }
}
