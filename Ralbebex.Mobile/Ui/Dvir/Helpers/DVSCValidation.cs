/*
 * Compares an entered odometer reading with earlier inspection records for the same asset,
 * matching asset keys case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralbebex.Mobile.Dvir.Model.Models;

namespace Ralbebex.Mobile.Ui.Dvir.Helpers
{
	public class DVSCValidation
	{
		/// <summary>
		/// Returns true at the first matching record whose odometer is higher than the current
		/// text. Text that cannot be parsed counts as 0 on either side, so current "abc" against a
		/// last reading of "1200" gives true. A null list throws when enumerated.
		/// </summary>
		public bool HasCurrentOdodmeterLow(IEnumerable<LastInspectionRecord> lastInspectionRecords, string currentOdometerText, string assetKey)
		{
			var result = false;

			foreach (var item in lastInspectionRecords)
			{
				if (string.Equals(item.InspectionForm?.AssetKey?.ToString(), assetKey, StringComparison.OrdinalIgnoreCase))
				{
					int lastOdometerValue = 0;
					int currentOdometerValue = 0;
					int.TryParse(item.InspectionForm.Odometer, out lastOdometerValue);
					int.TryParse(currentOdometerText, out currentOdometerValue);

					if(currentOdometerValue < lastOdometerValue)
					{
						result = true;
						break;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Keeps overwriting on each match, so the result is the odometer of the last matching
		/// record in list order. It is empty when no record matches.
		/// </summary>
		public async Task<string> GetLastOdometerText(string currentAssetKey, List<LastInspectionRecord> lastInspectionRecords)
		{
			var lastOdometerText = string.Empty;

			foreach (var item in lastInspectionRecords)
			{
				if (string.Equals(item.InspectionForm?.AssetKey?.ToString(), currentAssetKey, StringComparison.OrdinalIgnoreCase))
				{
					lastOdometerText = item.InspectionForm.Odometer;
				}
			}

			return lastOdometerText;
		}
	}
}
