using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.SummaryForms.Xml;
using System.Collections.Generic;

namespace Ralbebex.Mobile.SummaryForms.Entities
{
	/// <summary>
	/// A stored summary form, selected by action, route level and stop type.
	/// </summary>
	public interface ISummaryForm : IEntityBase
	{
		/// <summary>
		/// Gets or sets the name of the summary form
		/// </summary>
		string Name { get; set; }

		/// <summary>
		/// Gets or sets the route level of the summary form
		/// </summary>
		RouteLevel Level { get; set; }

		/// <summary>
		/// Gets or sets the action to be taken
		/// </summary>
		string Action { get; set; }

		/// <summary>
		/// Gets or sets the StopType in which the Summary Modal will be displayed
		/// </summary>
		StopTypes StopType { get; set; }

		/// <summary>
		/// Gets or sets the owner condition to be evaluated before showing
		/// </summary>
		string ConditionExpression { get; set; }

		/// <summary>
		/// Gets or sets the max number of columns permitted for the Grid
		/// </summary>
		int MaxColumns { get; set; }

		/// <summary>
		/// Gets or sets the UI elements that this form contains
		/// </summary>
		List<ISummaryElement> UiElements { get; set; }

		/// <summary>
		/// Builds the form entity and its UI elements from the parsed XML.
		/// </summary>
		ISummaryForm FromXml(SummaryFormXml formXml);
	}
}
