/*
 * Wraps one reviewable inspection point for the repair defect record carousel. It exposes the
 * point name, the previous driver and mechanic notes with their localized labels, and the mechanic
 * action. Every value is read from the wrapped point each time it is accessed.
 * IsMechanicActionAvailable asks InspectionService whether the point counts as fixed.
 */
using System;
using System.Text;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Ui.Dvir.Models;

namespace Ralbebex.Mobile.Ui.Dvir.ViewModels
{
	public class ReviewRepairDefectRecordTierModel : DvscTierModelBase
	{
		#region Private Properties

		/// <summary>
		/// Set only by the constructor. A null point would make TierId and the note properties
		/// throw when read.
		/// </summary>
		ReviewableInspectionPoint ReviewableInspectionPoint { get; }

		#endregion

		#region Public Properties

		public override object DataObj => ReviewableInspectionPoint;

		public override string TierId => ReviewableInspectionPoint.Id;

		public string ReviewInspectionPointTitle => ReviewableInspectionPoint.PointName;

		#region Driver Notes

		public string PreviousDriverNotesLabel => Localization.GetString("Common_PreviousDriverNotes");
		public string PreviousDriverNotes => ReviewableInspectionPoint.PreviousDriverNotes;

		#endregion

		#region Mechanic Notes

		public string PreviousMechanicNotesLabel => Localization.GetString("Common_PreviousMechanicNotes");
		public string PreviousMechanicNotes => ReviewableInspectionPoint.MechanicNotes;

		#endregion

		public bool IsMechanicActionAvailable => InspectionService.IsReviewPointFixed(ReviewableInspectionPoint);

		#region Mechanic Action

		public string PreviousMechanicActionLabel => Localization.GetString("Common_PreviousMechanicAction");
		/// <summary>
		/// A null action is shown as an empty string, while the note properties pass nulls through
		/// unchanged.
		/// </summary>
		public string PreviousMechanicAction => ReviewableInspectionPoint.MechanicAction ?? string.Empty;

		#endregion

		#endregion

		#region Constructor

		public ReviewRepairDefectRecordTierModel(ReviewableInspectionPoint point)
		{
			ReviewableInspectionPoint = point;
		}

		#endregion
	}
}
