/*
 * Builds the payments reconcile request with Commands.PaymentsReconcile; every item in
 * StopPayments is written as a repeated StopPayments element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Routing.Messages
{
    [XmlRoot("MLW")]
    public class PaymentsReconcileRequest : StopUpdateRequest
    {
        public PaymentsReconcileRequest() : base(Commands.PaymentsReconcile)
        {
        }

        [XmlElement("StopPayments")]
        public List<StopUpdateElement> StopPayments { get; set; }
    }
}
