/*
 * A named style value tied to its owner through OwnerId; FromXml builds one from a parsed style
 * element and the owner's id.
 */
using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.SummaryForms.Xml;

namespace Ralbebex.Mobile.SummaryForms.Entities
{
	/// <summary>
	/// Interface for SummaryForm Field Styles
	/// </summary>
	public interface ISummaryFieldStyle : IEntityBase
	{
		string OwnerId { get; set; }

		string Name { get; set; }

		string Value { get; set; }

		ISummaryFieldStyle FromXml(SummaryFormStyleXml styleXml, string ownerId);
	}
}
