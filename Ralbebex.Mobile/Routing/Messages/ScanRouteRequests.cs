/*
 * Load-list scan messages. A shared base holds a Jobs array, and each Job element has a Key
 * attribute and an Items array of keyed Item elements. The validate variant sends
 * LOADLISTSCAN_VALIDATE, while the submit variant sends LOADLISTSCAN and adds TruckId and RouteId
 * attributes. Both serialize under root MLW.
 */
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Messages;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Messages
{
    public class ScanRouteBaseRequest : BaseRequest
    {
        [XmlArray("Jobs")]
        [XmlArrayItem("Job")]
        public List<ScanRouteJobRequestElement> Jobs { get; set; }       
        
        public ScanRouteBaseRequest(Commands cmd)
            : base(cmd)
        {
        }
    }

    [XmlRoot("MLW")]
    public class ScanRouteValidateRequest : ScanRouteBaseRequest
    {
        public ScanRouteValidateRequest()
            : base(Commands.LOADLISTSCAN_VALIDATE)
        {
        }
    }

    [XmlRoot("MLW")]
    public class ScanRouteSubmitRequest : ScanRouteBaseRequest
    {
        public ScanRouteSubmitRequest()
            : base(Commands.LOADLISTSCAN)
        {
        }

        [XmlAttribute("TruckId")]
        public string VehicleId { get; set; }

        [XmlAttribute]
        public string RouteId { get; set; }
    }

    public class ScanRouteJobRequestElement
    {
        [XmlArray("Items")]
        [XmlArrayItem("Item")]
        public List<ScanRouteItemRequestElement> Items;

        [XmlAttribute]
        public string Key { get; set; }
    }

    public class ScanRouteItemRequestElement
    {
        [XmlAttribute]
        public string Key { get; set; }
    }

}
