using System.Collections.Generic;

namespace Ralbebex.Mobile.Routing.Model.Models.Receipts
{
    /// <summary>
    /// Groups child field data under a named parent value.
    /// </summary>
    public class ReceiptParentFieldDataValue
    {
        //Available data types for the current context
        public object Value { get; set; } //ReceiptComboBoxValue
        public string Name { get; set; }
        public IEnumerable<ReceiptFieldDataField> Children { get; set; }
    }
}
