/*
 * Backs the carousel of repair defect records opened from AssetRepairReviewViewModel. That caller
 * adds each note-bearing point to ReviewRepairedPoints and sets Position to the tapped point's
 * index. Submit removes the current page.
 */
using MvvmHelpers;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Ui.Dvir.Helpers;
using Ralbebex.Mobile.Ui.Dvir.Utils;
using Ralbebex.Mobile.Ui.Dvir.Views;
using Unity;
using Unity.Resolution;

namespace Ralbebex.Mobile.Ui.Dvir.ViewModels
{
	public class CarouselRepairDefectRecordViewModel : DvscViewModel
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
		/// Get-only, so callers fill it with AddRange on the existing instance.
		/// </summary>
		public ObservableRangeCollection<ReviewRepairDefectRecordTierModel> ReviewRepairedPoints { get; } =
			new ObservableRangeCollection<ReviewRepairDefectRecordTierModel>();

		#endregion
	}
}
