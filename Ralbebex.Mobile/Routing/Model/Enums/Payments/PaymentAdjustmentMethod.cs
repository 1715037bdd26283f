using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Enums.Payments
{
    /// <summary>
    /// Values are implicit and follow declaration order, so None is 0 and ProductTotal is 5. Each
    /// one must keep matching its XmlEnum string, so new members go at the end. NetAmountDue
    /// includes tax adjustments in the base and NetAmountDueNoTax does not, but taxes themselves
    /// always use NetAmountDue.
    /// </summary>
    public enum PaymentAdjustmentMethod
    {
        /// <summary>
        /// A flat adjustment amount of the total of this adjustment.
        /// </summary>
        [XmlEnum("0")]
        None,
        /// <summary>
        /// Added to a payment entry in addition to the payment entry amount(s).  
        /// If the Check Based flag was found to be true for this adjustments method, then this adjustment amount is added to each payment check.
        /// Possible usage: mileage, stop fees, driver daily retainer fees, packaging allowance, hazmat allowance.
        /// </summary>
        [XmlEnum("1")]
        Flat,
        Value = Flat,
        GallonsShrOwnrAC = Flat,
        /// <summary>
        /// Something being charged, transacted, or adjusted by a per unit measure; such as mileage.
        /// Possible Usage: mileage, 
        /// </summary>
        [XmlEnum("2")]
        PerUnit,
        Unit = PerUnit,
        UnitOfMeasure = PerUnit,
        SummaryAC = PerUnit,
        /// <summary>
        /// Indicated that the adjustment calculation amount should be based on the total of the entire stop payment: 
        /// stop flat amount plus total of non-tax adjustments and total of tax adjustments.
        /// Tax adjustments will always be based on this total as well.
        /// </summary>
        [XmlEnum("3")]
        NetAmountDue,
        Total = NetAmountDue,
        NetDueDuring = NetAmountDue,
        /// <summary>
        /// Indicated that the adjustment calculation amount should be based on the total of the entire transaction (commonly a stop): 
        /// stop flat amount plus total of non-tax adjustments only.
        /// Tax adjustments will always be based on the NetAmountDue.
        /// </summary>
        [XmlEnum("4")]
        NetAmountDueNoTax,
        TotalMinusTax = NetAmountDueNoTax,
        NetDueLater = NetAmountDueNoTax,
        /// <summary>
        /// Indicated that the adjustment calculation amount should be based on the total product config amount.
        /// </summary>
        [XmlEnum("5")]
        ProductTotal,
        Percent = ProductTotal,
        CalculatePercentage = Percent,
    }
}
