/*
 * Stop update request whose Stop element carries a stop's id, key, original id and invoice.
 * StopUpdateElement's second constructor copies these four values straight from a Stop model. The
 * parameterless request constructor uses Commands.UNKNOWN, so a real command has to come through
 * the command constructor.
 */
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Models.Payments;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Messages
{
    /// <remarks/>
    [XmlRoot("MLW")]
    public class StopUpdateRequest : BaseRouteRequest
    {
        public StopUpdateElement Stop
        {
            get;
            set;
        }

        public StopUpdateRequest()
            : this(Commands.UNKNOWN)
        {

        }

        public StopUpdateRequest(Commands cmd)
            : base(cmd)
        {
        }
    }

    public class StopUpdateElement: IStopUpdateElement
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string StopId
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string StopKey
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttribute()]
        public string OriginalStopId
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlElement("StopInvoice", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public StopInvoice StopInvoice
        {
            get;
            set;
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to read the element back.
        /// </summary>
        public StopUpdateElement() { }
        /// <summary>
        /// The stop is read without a null check, so passing null throws NullReferenceException on
        /// the first assignment.
        /// </summary>
        public StopUpdateElement(Stop stop) {
            this.StopId = stop.StopId;
            this.StopKey = stop.StopKey;
            this.OriginalStopId = stop.OriginalStopId;
            this.StopInvoice = stop.StopInvoice;
        }
    }
}
