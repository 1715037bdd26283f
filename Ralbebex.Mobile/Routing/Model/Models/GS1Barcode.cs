/*
 * Barcode value owned by another entity; Clone copies only Value into a new instance.
 */
using GARVEVEX.Foundation.Core.Models;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class GS1Barcode : OwnedEntityBase
    {
        public string Value { get; set; }

        public GS1Barcode Clone()
        {
            var result = new GS1Barcode()
            {
                Value = this.Value
            };
            return result;
        }


    }
}
