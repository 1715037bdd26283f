using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.SummaryForms.Entities;
using Ralbebex.Mobile.SummaryForms.Xml;
using System.Collections.Generic;

namespace Ralbebex.Mobile.SummaryForms.Interfaces
{
	/// <summary>
	/// Database access for summary forms; the receiver clears all forms before saving a new set.
	/// </summary>
	public interface ISummaryFormsSqlService
	{
		/// <summary>
		/// Gets a list of SummaryFormsEntities from the database depending on the parameters given
		/// </summary>
		/// <param name="formAction"></param>
		/// <param name="level"></param>
		/// <param name="stopType"></param>
		/// <param name="ownerId"></param>
		/// <returns></returns>
		List<ISummaryForm> GetSummaryForms(string formAction, RouteLevel level, StopTypes stopType, string ownerId);

		/// <summary>
		/// Saves a summary form from its xml
		/// </summary>
		/// <param name="form">the xml of the form (received from API)</param>
		void SaveSummaryForm(SummaryFormXml form);

		/// <summary>
		/// Removes all summary forms from the database.
		/// </summary>
		void DeleteAllSummaryForms();
	}
}
