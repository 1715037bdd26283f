/*
 * Job update request sent by default with UPD_JOB under root MLW. It names a stop in StopId and
 * lists jobs as Job elements.
 */
using Ralbebex.Mobile.Communication.Enums;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Messages
{
    using System.Collections.Generic;
    using Ralbebex.Mobile.Routing.Model.Models;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "MLW", IsNullable = false)]
    public class UpdateJobRequest : BaseRouteRequestWithFD
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string StopId
        {
            get;
            set;
        }

        /// <summary>
        /// An unnamed XmlArray takes the property name, so the Job items are wrapped in one Jobs
        /// element. Other requests here instead repeat elements flat without a wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute()]
        [System.Xml.Serialization.XmlArrayItemAttribute("Job")]
        public List<MessageJobElement> Jobs
        {
            get;
            set;
        }

        //need this constructor for page view model testing
        public UpdateJobRequest(Communication.Enums.Commands cmd) : base(cmd) { }

        public UpdateJobRequest() 
            : this(Commands.UPD_JOB) 
        { 
        }
    }


}
