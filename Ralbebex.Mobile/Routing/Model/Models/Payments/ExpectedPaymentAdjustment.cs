/*
 * One price adjustment expected on an item, with its id, type, method, amount and its codes and
 * unit, whether it applies after tax, and optional nested taxes. XmlSerializer handles the enum
 * and decimal attributes directly. Taxes goes to XML only and is left out of the SQLite mapping.
 */
using GARVEVEX.Foundation.Core.Models;
using Ralbebex.Mobile.Routing.Model.Enums.Payments;
using System.Xml.Schema;
using System.Xml.Serialization;
using SQLite;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
    public class ExpectedPaymentAdjustment : OwnedEntityBase
    {
        #region XmlAttributes
        [XmlAttribute("Id")]
        public string AdjId { get; set; }

        [XmlAttribute("Type")]
        public PaymentAdjustmentType AdjType { get; set; }

        [XmlAttribute("Method")]
        public PaymentAdjustmentMethod AdjMethod { get; set; }

        [XmlAttribute]
        public bool AdjustAfterTax { get; set; }

        [XmlAttribute(DataType = "decimal")]
        public decimal Amount { get; set; }

        [XmlAttribute] public string AmountCode { get; set; }

        [XmlAttribute] public string AdjustmentCode { get; set; }

        [XmlAttribute] public string UnitOfMeasure { get; set; }

        [XmlAttribute] public string Description { get; set; }
        #endregion

        #region XmlElements
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        [Ignore]
        public Taxes Taxes { get; set; }

        /// <summary>
        /// False when Taxes is null or reports no data, so callers need no separate null check.
        /// </summary>
        public bool HasTaxes => Taxes != null && Taxes.HasData;
        #endregion
    }
}
