/*
 * Ungroup request sent with UNGRP. It holds the inherited stop update and sequence entries, a
 * CreatedStop stop element, and Job elements repeated flat without a wrapper.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Routing.Messages
{
    [XmlRoot("MLW")]
    public class UngroupStopRequest : StopUpdateAndResequenceRequest 
    {
        [XmlElement("CreatedStop")]
        public StopUpdateElement CreatedStop { get; set; }

        [XmlElement("Job")]
        public List<ManageJobElement> Jobs { get; set; }

        public UngroupStopRequest() 
            : base(Commands.UNGRP) 
        {
        }
    }
}
