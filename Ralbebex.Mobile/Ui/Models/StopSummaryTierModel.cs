/*
 * Describes one summary row pairing an expected and an actual amount under a label, shown as text
 * with a background that flags a shortfall; rows sort by label.
 */
using System;
using Ralbebex.Mobile.UiControls.Enums;
using Xamarin.Forms;


using Ralbebex.Mobile.Ui.Core.Extensions;

namespace Ralbebex.Mobile.Ui.Models
{
    public class StopSummaryTierModel : IComparable
    {
        /// <summary>
        /// Get the SubType Label i.e, Delivery(s), 10 Unit(s)
        /// </summary>
        public string Label { get; set; }
        
        public decimal ExpectedValue { get; set; }
        public decimal ActualValue { get; set; }
        public bool ShowAsInt { get; set; }
       
        public string Expected => ValueToString(ExpectedValue);
        public string Actual => ValueToString(ActualValue);

        /// <summary>
        /// Pink when the actual amount falls short of the expected one, e.g. 3 of 5; equal or
        /// higher amounts get the primary background.
        /// </summary>
        public Color BoxColor => Application.Current.GetResourceColor(this.ActualValue < this.ExpectedValue ? "PinkBackgroundColor" : "PrimaryBackgroundColor"); 

        string ValueToString(decimal value)
        {
            // With ShowAsInt the cast drops the fraction, so 2.9 shows as 2.
            return this.ShowAsInt ? ((int)value).ToString() : value.ToString();
        }

        /// <summary>
        /// Implementation IComparable.
        /// </summary>
        /// <param name="obj">StopSummaryTierModel</param>
        /// <returns>int compare</returns>
        public virtual int CompareTo(object obj)
        {
            StopSummaryTierModel other = obj as StopSummaryTierModel;
            if (other != null)
            {
                return string.Compare(this.Label, other.Label);
            }
            else
            {
                // Anything that is not a StopSummaryTierModel, including null, sorts after this
                // row.
                return -1;
            }
        }
    }
}
