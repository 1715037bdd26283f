/*
 * Backs a close-only carousel page of previous defect records. Whoever opens the page fills
 * DefectRecords and sets Position first. Submit just removes the current page from navigation.
 */
using MvvmHelpers;
using Ralbebex.Mobile.Ui.Dvir.Helpers;
using Ralbebex.Mobile.Ui.Dvir.Utils;
using Ralbebex.Mobile.Ui.Dvir.Views;
using Unity;
using Unity.Resolution;

namespace Ralbebex.Mobile.Ui.Dvir.ViewModels
{
	public class CarouselPreviousDefectRecordViewModel : DvscViewModel
	{
		#region Public Properties

		/// <summary>
		/// Currnt Position of Defect Record
		/// </summary>
		public int Position { get; set; }

		public override string SubmitButtonText => Localization.GetString("Common_Close");

		#endregion

		#region Event handlers

		protected override void OnSubmit(object parameter)
		{
			Navigation.RemoveCurrentPage();
		}

		#endregion

		#region Public Data Types

		/// <summary>
		/// Get-only, so callers add records to this instance rather than replacing it.
		/// </summary>
		public ObservableRangeCollection<PreviousDefectRecordViewModel> DefectRecords { get; } =
			new ObservableRangeCollection<PreviousDefectRecordViewModel>();

		#endregion
	}
}
