/*
 * Expected payment for one item, holding the product code, name, unit, amount, taxes, packaging,
 * an obsolete measure and price adjustments. The decimal Amount is kept out of both XML and
 * SQLite; the string AmountXmlString carries it in both, converted through the Currency helpers.
 * Clone builds a deep copy using Taxes.Clone and ExpectedPaymentAdjustments.Clone.
 */
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.Utils;
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using SQLite;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
    public class ItemExpectedPayment : OwnedEntityBase
    {
        #region XmlAttributes
        [XmlAttribute] public string Code { get; set; }
        [XmlAttribute] public string ProductName { get; set; }
        [XmlAttribute] public string UnitOfMeasure { get; set; }

        [XmlIgnore]
        [Ignore]
        public decimal Amount { get; set; }
        /// <summary>
        /// Serialized as the Amount attribute. The getter formats with Currency.ToCurrencyData and
        /// the setter converts back with Currency.ToDecimal, so reading XML or a stored row fills
        /// Amount through this setter.
        /// </summary>
        [XmlAttribute("Amount")]
        public string AmountXmlString
        {
            get { return Currency.ToCurrencyData(Amount); }
            set { Amount = Currency.ToDecimal(value); }
        }
        #endregion

        #region XmlElements
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        [Ignore]
        public Taxes Taxes { get; set; }

        [XmlElement("PackagingInfo", Form = XmlSchemaForm.Unqualified)]
        [Ignore]
        public ItemPackage Package { get; set; }

        [XmlElement("Measure", Form = XmlSchemaForm.Unqualified)]
        [Ignore]
        [Obsolete("Deprecated, use Item.Measure")]
        public PaymentMeasure PaymentMeasure { get; set; }

        [XmlElement("ExpectedPaymentAdjustments", Form = XmlSchemaForm.Unqualified)]
        [Ignore]
        public ExpectedPaymentAdjustments PaymentAdjustments { get; set; }

        public bool HasPaymentAdjustments => PaymentAdjustments != null && PaymentAdjustments.HasData;  
        #endregion

        /// <summary>
        /// Returns null for null input. Package and PaymentMeasure are not copied, so they are null
        /// on the clone.
        /// </summary>
        public static ItemExpectedPayment Clone(ItemExpectedPayment expPay)
        {
            ItemExpectedPayment itemExpPay = null;
            if (expPay != null)
            {
                itemExpPay = new ItemExpectedPayment
                {
                    Code = expPay.Code,
                    ProductName = expPay.ProductName,
                    Amount = expPay.Amount,
                    Taxes = Taxes.Clone(expPay.Taxes),
                    PaymentAdjustments = ExpectedPaymentAdjustments.Clone(expPay.PaymentAdjustments),
                    UnitOfMeasure = expPay.UnitOfMeasure
                };
            }
            return itemExpPay;
        }
    }
}
