/*
 * Describes one tax as a decimal rate and an optional code, and builds a list of taxes from
 * parallel semicolon-separated rate and code strings.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Routing.Model.Models
{
   public class Tax : OwnedEntityBase
   {
      [XmlAttribute(DataType = "decimal")]
      public decimal Rate { get; set; }

      [XmlAttribute]
      public string Code { get; set; }

      public static List<Tax> BuildList(string rates, string codes)
      {
         var list = new List<Tax>();
         // Both inputs must be non-null, which Taxes.Parse ensures before calling.
         var rateList = rates.Split(';');
         var codeList = codes.Split(';');
         if (rateList.Length > 0)
         {
            for (var i = 0; i < rateList.Length; i++)
            {
               var tax = new Tax
                  {
                     Rate = StringUtil.ToDecimal(rateList[i], System.Decimal.Zero)
                  };
               // The rates decide the count, so "5;2.5" with "GST" gives two taxes, the second
               // without a code. Empty or extra codes are ignored.
               if ((codeList.Length > i) && (!string.IsNullOrEmpty(codeList[i])))
                  tax.Code = codeList[i];
               list.Add(tax);
            }
         }
         return list;
      }
   }
}
