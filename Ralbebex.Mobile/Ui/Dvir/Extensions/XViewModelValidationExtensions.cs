/*
 * Adds small odometer checks to view models as extension methods: a zero-to-null normaliser and a
 * two-step validation of the reading.
 */
using System.Linq.Expressions;
using Ralbebex.Mobile.Ui.Core;
using Ralbebex.Mobile.Ui.Core.Utils;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.Utils;

namespace Ralbebex.Mobile.Ui.Dvir.Extensions
{
    public static class XViewModelValidationExtensions
    {
		#region Validators

		/// <summary>
		/// Only the exact text "0" becomes null. "00", " 0" and any other text are returned
		/// unchanged.
		/// </summary>
		public static string GetValidOrDefaultOdometerValue(this PropertyChangedBase viewModel, string value)
		{
			return value != "0" ? value : null;
		}

		/// <summary>
		/// Parses the reading as an int, then requires it to be positive. Because &amp;&amp;
		/// short-circuits, "abc" reports only Common_EnterOdometer, while "0" or "-5" parse and
		/// then fail Odometer_EqualsZero.
		/// </summary>
		public static bool ValidateOdometer(this XViewModelBase viewModel, string reading)
		{
			int odometerParsed;
			return viewModel.Validate(int.TryParse(reading, out odometerParsed), "Common_EnterOdometer", "") && viewModel.Validate(odometerParsed > 0, "Odometer_EqualsZero", "");
		}

		#endregion
	}
}
