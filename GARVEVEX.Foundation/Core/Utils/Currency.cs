using System;
using System.Globalization;

namespace GARVEVEX.Foundation.Core.Utils
{
    /// <summary>
    /// Money amounts rounded to the configured number of decimals, half away from zero unless
    /// banker's rounding is switched on.
    /// </summary>
    public static class Currency
    {
        public static int Precision { get; set; } = 2;

        public static bool BankersRoundingEnabled { get; set; }

        public static decimal RoundCurrency(this decimal amount)
        {
            return Math.Round(amount, Precision, BankersRoundingEnabled ? MidpointRounding.ToEven : MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// The rounded amount as the user reads it, in the current culture's currency format.
        /// </summary>
        public static string ToCurrency(this decimal amount)
        {
            return RoundCurrency(amount).ToString("C" + Precision, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The rounded amount as the server reads it: invariant digits, e.g. "12.50".
        /// </summary>
        public static string ToCurrencyData(this decimal amount)
        {
            return RoundCurrency(amount).ToString("F" + Precision, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An amount as the server writes it ("12.50") or as ToCurrency shows it ("$12.50"); 0 if neither.
        /// </summary>
        public static decimal ToDecimal(string amount)
        {
            return StringUtil.ToDecimal(amount, out decimal value)
                || decimal.TryParse(amount?.Trim(), NumberStyles.Currency, CultureInfo.CurrentCulture, out value) ? value : 0m;
        }
    }
}
