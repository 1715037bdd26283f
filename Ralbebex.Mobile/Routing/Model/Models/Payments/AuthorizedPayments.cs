/*
 * Collection of AuthorizedPayment entries, filled from XML, from a comma-separated string through
 * Parse, or copied through Clone. The parameterless constructor starts with an empty list, so List
 * is non-null unless null is passed to the other constructor.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ralbebex.Mobile.Routing.Model.Enums.Payments;

namespace Ralbebex.Mobile.Routing.Model.Models.Payments
{
    public class AuthorizedPayments
    {
        [XmlElement("AuthorizedPayment", Form = XmlSchemaForm.Unqualified)]
        public List<AuthorizedPayment> List { get; set; }

        public AuthorizedPayments() : this(new List<AuthorizedPayment>())
        {
        }

        public AuthorizedPayments(List<AuthorizedPayment> list)
        {
            List = list;
        }

        public bool HasData => List != null && List.Count > 0;

        public void Add(AuthorizedPayment authPay)
        {
            if (List == null)
                List = new List<AuthorizedPayment>();
            List.Add(authPay);
        }

        public static AuthorizedPayments Parse(string authPaymentsStr)
        {
            var authPayList = new AuthorizedPayments();
            if (!string.IsNullOrEmpty(authPaymentsStr))
            {
                // Expects alternating type and flag values. For example, "3,1,5,0" gives type 3
                // with AuthRequired true and type 5 with it false. A pair whose type is not an
                // integer is skipped.
                string[] vals = authPaymentsStr.Split(',');
                for (int i = 0; i < vals.Length; i += 2)
                {
                    if (int.TryParse(vals[i], out int payType))
                    {
                        authPayList.Add(new AuthorizedPayment {
                            PaymentType = (PaymentType)payType,
                            AuthRequired = (vals[i + 1] != "0")
                        });
                    }
                }
            }
            return authPayList;
        }

        /// <summary>
        /// Returns null for null input; otherwise it builds new objects that copy only PaymentType
        /// and AuthRequired.
        /// </summary>
        public static AuthorizedPayments Clone(AuthorizedPayments src)
        {
            AuthorizedPayments authPayments = null;
            if (src != null)
            {
                authPayments = new AuthorizedPayments();
                foreach (AuthorizedPayment item in src.List)
                    authPayments.Add(new AuthorizedPayment { PaymentType = item.PaymentType, AuthRequired = item.AuthRequired });
            }
            return authPayments;
        }
    }
}
