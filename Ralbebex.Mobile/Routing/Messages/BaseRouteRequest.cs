/*
 * Forms the base of route messages. Construction runs InitRequest, which does the base request
 * setup and then fills the GPS element and the current route id.
 */
using System.Xml.Schema;
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;
using Ralbebex.Mobile.Communication.Messages;
using Ralbebex.Mobile.Routing.MessageBuilders;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Routing.Messages
{
	public class BaseRouteRequest : BaseRequest
	{
		public BaseRouteRequest(Commands cmd)
		{
			this.InitRequest(cmd);
		}

		[XmlAttribute]
		public string RouteId { get; set; }

		[XmlElement("GPS", Form = XmlSchemaForm.Unqualified)]
		public GpsElement Gps { get; set; }

		/// <summary>
		/// The base setup runs first, so the GPS and route values are added on top of it.
		/// </summary>
		public override void InitRequest(Commands cmd)
		{
			base.InitRequest(cmd);
			this.Gps = GpsElementFactory.Create();
			// When no IRoute is resolved, RouteId stays null and XmlSerializer omits the
			// attribute.
			this.RouteId = Resolver.Resolve<IRoute>()?.RouteId;
		}
	}
}
