/*
 * Holds a receipt field's data, with one single-value property and one list property for each data
 * type: string, boolean, image, double, date-time and combo box pair. All of them are typed as
 * object, so any number of them may be set at once.
 */
using System.Collections.Generic;

namespace Ralbebex.Mobile.Routing.Model.Models.Receipts
{
    public class ReceiptFieldDataField
    {
        //Available data types for the current context
        public string Key { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public object String { get; set; }
        public IEnumerable<object> Strings { get; set; }
        public object Boolean { get; set; }
        public IEnumerable<object> Booleans { get; set; }
        public object Image { get; set; }
        public IEnumerable<object> Images { get; set; }
        public object Double { get; set; }
        public IEnumerable<object> Doubles { get; set; }
        public object DateTime { get; set; }
        public IEnumerable<object> DateTimes { get; set; }
        /// <summary>
        /// Expected to hold a ReceiptComboBoxValue, as the trailing comment says, though the object
        /// type does not enforce it.
        /// </summary>
        public object ComboBoxPair { get; set; } //ReceiptComboBoxValue
        public IEnumerable<object> ComboBoxPairs { get; set; } //ReceiptComboBoxValue
    }
}
