/*
 * Builds a manage-stop request carrying one stop with its jobs, measures and customer.
 * ManageStopElement can be filled from a Stop model and ManageJobElement from a Job through
 * Initialize. Both write enum values as numeric strings, such as Type and Status. Their string
 * wrapper properties return null for default values, so XmlSerializer leaves those attributes out.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Routing.Helpers;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Routing.Messages
{
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "MLW", IsNullable = false)]
    public class ManageStopRequest : BaseRouteRequest, IStopResequenceRequest
    {
        /// <summary>
        /// Uses UnknownCommand; a caller that needs a real command must use the other constructor.
        /// </summary>
        public ManageStopRequest() : this(Commands.UnknownCommand)
        {
        }

        public ManageStopRequest(Commands cmd) : base(cmd)
        {
        }

        [XmlElement]
        public ManageStopElement Stop { get; set; }

        [XmlElement]
        public List<ManageMeasureElement> Measures { get; set; }

        [XmlElement]
        public CustomerElement Customer { get; set; }

        /// <summary>
        /// Has no XML attribute, so XmlSerializer writes it under a StopIndices wrapper element
        /// named after the property.
        /// </summary>
        public List<StopIndex> StopIndices { get; set; }
    }

    public class ManageStopElement : IStopUpdateElement
    {
        public ManageStopElement()
        {
        }

        public ManageStopElement(Stop stop)
        {
            // A null stop leaves every property null instead of throwing.
            if (stop == null)
                return;

            Name = stop.StopName;
            StopId = stop.StopId;
            ContactNumber = stop.CustomerNumber;
            ContactName = stop.ContactName;
            LocationKey = stop.LocationKey;
            StopKey = stop.StopKey;
            OriginalStopId = stop.OriginalStopId;
            // Casts the enum to int before converting, so the attribute holds the number: a
            // StopType whose value is 2 is sent as "2".
            Type = Convert.ToString((int) stop.StopType);
            Status = Convert.ToString((int)stop.Status);
        }

        [XmlIgnore]
        public ManageStopAction Action { get; set; }

        [XmlAttribute("Action")]
        public string ActionXml
        {
            get
            {
                // Sends the enum member name from ToString; None becomes null, so the Action
                // attribute is omitted.
                return this.Action != ManageStopAction.None ? this.Action.ToString() : null;
            }
            set
            {
                // Parses the attribute with ManageStopAction.None as the second argument to
                // EnumUtil.Parse.
                this.Action = EnumUtil.Parse<ManageStopAction>(value, ManageStopAction.None);
            }
        }

        [XmlAttribute]
        public string StopId { get; set; }

        [XmlAttribute]
        public string ContactName { get; set; }

        [XmlAttribute]
        public string ContactNumber { get; set; }

        [XmlAttribute]
        public string LocationKey { get; set; }

        [XmlAttribute]
        public string StopKey { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Type { get; set; }

        [XmlAttribute]
        public string Status { get; set; }

        [XmlAttribute]
        public string OriginalStopId { get; set; }

        [XmlElement("Job")]
        public List<ManageJobElement> Jobs { get; set; }
    }

    public class ManageJobElement : IJobElement
    {
        [XmlAttribute]
        public string Action { get; set; }

        [XmlAttribute("Name")]
        public string JobName { get; set; }

        [XmlAttribute]
        public string JobId { get; set; }

        [XmlAttribute]
        public string Type { get; set; }

        [XmlAttribute]
        public string Desc { get; set; }

        [XmlAttribute]
        public string Comment { get; set; }

        [XmlIgnore]
        public bool SignatureRequired { get; set; }

        [XmlAttribute("SignatureRequired")]
        public string SignatureRequiredXml
        {
            get
            {
                // Only true is written, as "1"; false returns null and the attribute is dropped.
                // Reading goes through StringUtil.ToBool.
                return SignatureRequired ? "1" : null;
            }
            set
            {
                SignatureRequired = StringUtil.ToBool(value);
            }
        }

        [XmlIgnore]
        public int SignatureCaptureMode { get; set; }

        [XmlAttribute("SignatureCaptureMode")]
        public string SignatureCaptureModeXml
        {
            get
            {
                // A mode of 0 is omitted; 3 is written as "3". Reading goes through
                // StringUtil.ToInt.
                return SignatureCaptureMode != 0 ? SignatureCaptureMode.ToString() : null;
            }
            set
            {
                SignatureCaptureMode = StringUtil.ToInt(value);
            }
        }

       
        [XmlAttribute]
        public string Status { get; set; }

        [XmlElement("Item")]
        public List<MessageItemElement> Items { get; set; }

        /// <summary>
        /// Prepares the job to be added: Action is fixed to "Add" and Items is replaced by a new
        /// empty list, discarding any items already set. A null job throws NullReferenceException
        /// at the first dereference.
        /// </summary>
        public void Initialize(Job job)
        {
            Action = "Add";
            JobId = job.JobId;
            JobName = job.JobName;
            Desc = job.Desc;
            Comment = job.Comment;
            SignatureRequired = job.SignatureRequired;
            SignatureCaptureMode = (int) job.SignatureCaptureMode;
            Type = Convert.ToString((int)job.JobType);
            Status = Convert.ToString((int)job.Status);

            Items = new List<MessageItemElement>();
        }
    }

    public class ManageMeasureElement 
    {
        [XmlAttribute]
        public string LCode { get; set; }

        [XmlElement("Measure")]
        public List<ManageMeasureItemElement> Measures { get; set; }
    }

    public class ManageMeasureItemElement
    {
        /// <summary>
        /// The XML attribute is spelled "mId", not Mid.
        /// </summary>
        [XmlAttribute("mId")]
        public string Mid { get; set; }

        [XmlAttribute]
        public string OwnerId { get; set; }

        [XmlAttribute]
        public string ParentId { get; set; }

        [XmlAttribute]
        public string Planned { get; set; }
    }
}
