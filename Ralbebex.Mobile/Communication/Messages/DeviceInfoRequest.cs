/*
 * Provides the device description attributes for device-level requests, taken from the SystemInfo
 * of the resolved IConfiguration.
 */
using System.Xml.Serialization;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Interfaces;

namespace Ralbebex.Mobile.Communication.Messages
{
    public class DeviceInfoRequest : IRequest
    {
        [XmlAttribute]
        public string DevMan { get; set; }

        [XmlAttribute]
        public string DevModelName { get; set; }

        [XmlAttribute]
        public string DevModelNumber { get; set; }

        [XmlAttribute]
        public string DevSoftwareNum { get; set; }

        [XmlAttribute]
        public string Cmd { get; set; }

        /// <summary>
        /// Fills the manufacturer, model and OS version at construction. DevModelNumber and Cmd are
        /// not set here, so they stay null and are omitted unless a caller assigns them.
        /// </summary>
        public DeviceInfoRequest()
        {
            var conf = Resolver.Resolve<IConfiguration>();
            DevMan = conf.SystemInfo.DeviceManufacturer;
            DevModelName = conf.SystemInfo.DeviceModel;
            DevSoftwareNum = conf.SystemInfo.OSVersion;
        }


    }
}
