/*
 * Declares the MLW request that reports arrival at a stop. It adds no fields of its own, only the
 * ArriveStop command.
 */
using System.Xml.Serialization;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Routing.Messages
{
	[System.Diagnostics.DebuggerStepThrough]
	[XmlRoot(ElementName = "MLW", IsNullable = false)]
	[XmlType(AnonymousType=true)]
	public class ArriveStopRequest : StatusMessageBaseRequest
	{
		public ArriveStopRequest() : base(Commands.ArriveStop)
		{
		}
	}
}
