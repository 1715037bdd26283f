/*
 * Extends the foundation library's KeyValuePair model without adding any members.
 */
using GARVEVEX.Foundation.Core.Models;

namespace Ralbebex.Mobile.Communication.Perform.Models
{
    public class MobileFormData : KeyValuePair
    {
        public MobileFormData()
        {
        }
    }
}
