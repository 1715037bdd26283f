/*
 * Loosely typed key, value and value lists for a receipt combo box. The trailing comments name the
 * object types these properties are expected to hold.
 */
using System.Collections.Generic;

namespace Ralbebex.Mobile.Routing.Model.Models.Receipts
{
    public class ReceiptComboBoxValue
    {
        public object Key { get; set; } // ReceiptField
        public object Value { get; set; } // ReceiptField
        public IEnumerable<object> Values { get; set; } // ReceiptFieldDataField or ReceiptField
        public IEnumerable<object> ExtraValues { get; set; } // ReceiptFieldDataField or ReceiptField
    }
}
