/*
 * XML wrapper that holds repeated AdHocPayment elements directly under its parent element. List
 * stays null until Add is first called or XML supplies elements, so callers check HasData.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
    public class AdHocPayments
    {
        [XmlElement("AdHocPayment", Form = XmlSchemaForm.Unqualified)]
        public List<AdHocPayment> List { get; set; }

        public bool HasData => List != null && List.Count > 0;

        public void Add(AdHocPayment payment)
        {
            if (List == null)
                List = new List<AdHocPayment>();
            List.Add(payment);
        }  
    }
}
