/*
 * Wrapper for repeated ExpectedPaymentAdjustment elements, with lazy list creation in Add. Its
 * deep Clone is also used when ItemExpectedPayment is cloned. The parameterless constructor leaves
 * List null.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
    public class ExpectedPaymentAdjustments
    {
        [XmlElement("ExpectedPaymentAdjustment", Form = XmlSchemaForm.Unqualified)]
        public List<ExpectedPaymentAdjustment> List { get; set; }

        public ExpectedPaymentAdjustments()
        {
        }

        public ExpectedPaymentAdjustments(List<ExpectedPaymentAdjustment> list)
        {
            List = list;
        }

        public bool HasData => List != null && List.Count > 0;

        public void Add(ExpectedPaymentAdjustment expPayAdj)
        {
            if (List == null)
                List = new List<ExpectedPaymentAdjustment>();
            List.Add(expPayAdj);
        }

        /// <summary>
        /// Returns null for null input. Each entry is rebuilt field by field and its taxes are
        /// copied through Taxes.Clone, so the copy shares no adjustment objects with the source.
        /// </summary>
        public static ExpectedPaymentAdjustments Clone(ExpectedPaymentAdjustments src)
        {
            ExpectedPaymentAdjustments expPayAdj = null;
            if (src != null)
            {
                expPayAdj = new ExpectedPaymentAdjustments();
                // A null source list is treated as empty. In that case Add is never called, the
                // clone's List stays null, and HasData is false.
                foreach (ExpectedPaymentAdjustment item in src.List ?? new List<ExpectedPaymentAdjustment>())
                    expPayAdj.Add(new ExpectedPaymentAdjustment
                    {
                        AdjId = item.AdjId,
                        AdjType = item.AdjType,
                        AdjMethod = item.AdjMethod,
                        AdjustAfterTax = item.AdjustAfterTax,
                        Amount = item.Amount,
                        AmountCode = item.AmountCode,
                        AdjustmentCode = item.AdjustmentCode,
                        UnitOfMeasure = item.UnitOfMeasure,
                        Description = item.Description,
                        Taxes = Taxes.Clone(item.Taxes)
                    });
            }
            return expPayAdj; 
        }
    }
}
