/*
 * Common contract for summary form elements: ordering, parent form and loop ids, and building an
 * element from parsed XML.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.SummaryForms.Xml;

namespace Ralbebex.Mobile.SummaryForms.Entities
{
	public interface ISummaryElement : IEntityBase
	{
		int Sequence { get; set; }

		string ParentFormId { get; set; }

		string ParentLoopId { get; set; }

		ISummaryElement FromXml(SummaryFormElement element, string formId, string parentId, int sequence);
	}
}
