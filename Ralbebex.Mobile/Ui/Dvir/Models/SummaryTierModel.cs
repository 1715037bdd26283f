/*
 * Adapts an InspectionForm into a read-only swipe-list summary row. Selection and left-to-right
 * swipe are both turned off. The caller's builder supplies the swipe buttons. Icon and state
 * images are worked out through the inherited AssetStateUtil each time they are read.
 */
using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Ui.Dvir.Helpers;
using Ralbebex.Mobile.UiControls.Enums;
using Ralbebex.Mobile.UiControls.SwipeElements;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;

namespace Ralbebex.Mobile.Ui.Dvir.Models
{
	public class SummaryTierModel : SwipeTierModelBase
    {
	    /// <summary>
	    /// 50 is the fixed row height returned by RowHeight for every summary row.
	    /// </summary>
	    public const int AssetSwipeListRowHeight = 50;
		public InspectionForm InspectionForm { get; set; }

		public SummaryTierModel(InspectionForm inspectionForm, SwipeListTierBase.SwipeButtonListBuilderDelegate builder)
		{
			InspectionForm = inspectionForm;
			SwipeButtonListBuilder = builder;
			IsSelectionDisabled = true;
		}

        #region Abstract Properties

        public override object DataObj => InspectionForm;

		public override string TierId => InspectionForm.Id;

		public override SwipeListCellLayoutType CellLayoutType => SwipeListCellLayoutType.DVSC_SUMMARYROW;

		public override int RowHeight => AssetSwipeListRowHeight;

		/// <summary>
		/// The asset-type icon doubles as the unchecked image, since rows cannot be selected.
		/// </summary>
		public override string UncheckedImageName => AssetIcon;
		public override bool DisableLeftToRightSwipeGesture => true;

	    #endregion

		public string AssetIcon  => AssetStateUtil.AssetTypeImage(InspectionForm.AssetType);
		public override string MainText => InspectionForm.AssetKey;

		/// <summary>
		/// Each read calls the asset-state service again, so the image follows the form's current
		/// state.
		/// </summary>
		public override string AssetStateImage => AssetStateUtil.AssetStateImage(InspectionForm);

	}
}
