/*
 * Fills the header attributes common to outgoing requests once, at construction: the command code,
 * a UTC timestamp, and organization, driver and device ids taken from the resolved IDeviceInfo.
 */
using System.Xml.Serialization;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Core.Interfaces.Models;
using Newtonsoft.Json;

namespace Ralbebex.Mobile.Communication.Messages
{
    public class BaseRequest : IRequest
    {
        [JsonIgnore, XmlAttribute]
        public string Cmd { get; set; }

        [XmlAttribute]
        public string TStamp { get; set; }

        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public string OrgId { get; set; }

        [XmlAttribute("DevId"), JsonProperty("DevId")]
        public string DeviceId { get; set; }

        protected BaseRequest() { }
        public BaseRequest(Commands cmd)
        {
            InitRequest(cmd);
        }

        /// <summary>
        /// It is virtual and called from the constructor, so an override runs before the derived
        /// constructor's body. If no IDeviceInfo is resolved, the three ids stay null and are left
        /// out of the XML.
        /// </summary>
        public virtual void InitRequest(Commands cmd)
        {
            Cmd = cmd.ToIntString();
            TStamp = DateTimeUtil.UtcNowString();

            var deviceInfo = Resolver.Resolve<IDeviceInfo>();
            OrgId = deviceInfo?.OrgId;
            Id = deviceInfo?.DriverId;
            DeviceId = deviceInfo?.DeviceId;
        }
    }
}
