/*
 * A summary form field with its own id, type, value, line and column position, and its styles;
 * FromXml comes from ISummaryElement.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.SummaryForms.Xml;
using System.Collections.Generic;

namespace Ralbebex.Mobile.SummaryForms.Entities
{
	public interface ISummaryField : ISummaryElement, IEntityBase
	{
		string FId { get; set; }

		string Type { get; set; }

		string Value { get; set; }

		int Line { get; set; }

		int Column { get; set; }

		List<ISummaryFieldStyle> Styles { get; set; }
	}
}
