/*
 * A loop element that groups child elements under a route level and condition; children may
 * themselves be loops.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using System.Collections.Generic;

namespace Ralbebex.Mobile.SummaryForms.Entities
{
	public interface ISummaryLoop : ISummaryElement, IEntityBase
	{
		RouteLevel On { get; set; }

		string ConditionExpression { get; set; }

		List<ISummaryElement> UiElements { get; set; }
	}
}
