/*
 * Maps inspection and review defect states and asset states to the image file names shown in
 * lists, and computes the next state when a point's status is advanced. Previous-state lookups go
 * through IInspectionService, and the overall asset state comes from IAssetStateService. Both
 * services are resolved lazily on first use and cached per instance. Most image methods first turn
 * a stored string into an enum through EnumUtil.ToEnum with a fallback value, then switch on it.
 * Unknown enum values land on the empty or blank image.
 */
using Ralbebex.Mobile.Dvir.Interfaces;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Utils;
using static Ralbebex.Mobile.Dvir.Model.Enums.ModelEnums;
namespace Ralbebex.Mobile.Ui.Dvir.Helpers
{
	public class AssetStateUtil
	{
		/// <summary>
		/// Both fields start null and are filled by the properties below on first access.
		/// </summary>
		private IInspectionService _inspectionService;
		private IAssetStateService _assetStateService;

		/// <summary>
		/// Resolves the service on first read and stores it, so later reads reuse the same
		/// instance.
		/// </summary>
		public IInspectionService InspectionService => _inspectionService ?? (_inspectionService = Resolver.Resolve<IInspectionService>());

		public IAssetStateService AssetStateService =>_assetStateService ?? (_assetStateService = Resolver.Resolve<IAssetStateService>());

		/// <summary>
		/// Returns the next state in a four-step cycle without changing anything: NoValueOrNA →
		/// Good → Warning → Bad → NoValueOrNA. Any value outside these four restarts at
		/// NoValueOrNA.
		/// </summary>
		public DefectState SetCurrentInspectionPointState(DefectState CurrentState)
		{
			switch (CurrentState)
			{
				case DefectState.NoValueOrNA:
					return DefectState.GoodStatus;
				case DefectState.GoodStatus:
					return DefectState.WarningStatus;
				case DefectState.WarningStatus:
					return DefectState.BadStatus;
				case DefectState.BadStatus:
					return DefectState.NoValueOrNA;
				default:
					return DefectState.NoValueOrNA;
			}
		}

		/// <summary>
		/// Uses a three-step cycle that skips Warning: NoValueOrNA → Good → Bad → NoValueOrNA. A
		/// WarningStatus input falls to the default and becomes NoValueOrNA.
		/// </summary>
		public DefectState SetReviewablePointCurrentStatus(DefectState CurrentPointStatus)
		{
			switch (CurrentPointStatus)
			{
				case DefectState.NoValueOrNA:
					return DefectState.GoodStatus;
				case DefectState.GoodStatus:
					return DefectState.BadStatus;
				case DefectState.BadStatus:
					return DefectState.NoValueOrNA;
				default:
					return DefectState.NoValueOrNA;
			}
		}

		/// <summary>
		/// Mutates the given record and returns the same instance. Only a PartiallyApproved asset
		/// is touched. It becomes Rejected in TemporaryAssetStatus when the asset-state service
		/// finds any defect, and otherwise goes back to PartiallyApproved. Every other status
		/// leaves TemporaryAssetStatus as it was.
		/// </summary>
		public ReviewableRecord UpdateReviewableAssetTemporaryStatus(ReviewableRecord record)
		{
			var initialStatus = record.AssetStatus;
			var tempStatus = record.TemporaryAssetStatus;

			if (initialStatus == AssetState.PartiallyApproved)
			{
				if (AssetStateService.HasReviewablePointAnyDefect(record))
				{
					record.TemporaryAssetStatus = AssetState.Rejected;
				}
				else
				{
					record.TemporaryAssetStatus = initialStatus;
				}
			}

			return record;
		}

		public static string GetDefectStateImage(DefectState state)
		{
			switch (state)
			{
				case DefectState.NoValueOrNA:
					return "empty.png";
				case DefectState.GoodStatus:
					return "good.png";
				case DefectState.WarningStatus:
					return "warning.png";
				case DefectState.BadStatus:
					return "bad.png";
				default:
					return "empty.png";
			}
		}

		/// <summary>
		/// CurrentInspectionPointState is a string, and it is parsed with NoValueOrNA passed as the
		/// fallback before the shared static mapping is applied.
		/// </summary>
		public string DefectStateImage(InspectionPoint inspectionPoint)
		{
			DefectState state = EnumUtil.ToEnum<DefectState>(inspectionPoint.CurrentInspectionPointState, DefectState.NoValueOrNA);
			return GetDefectStateImage(state);
		}

		public AssetState GetAssetState(InspectionForm form)
		{
			return AssetStateService.GetAssetDefectState(form);
		}

		public string AssetTypeImage(string assetType)
		{
			// Tractor is passed as the fallback, so an unrecognised asset type string also shows
			// the tractor icon.
			AssetTypeEnum type = EnumUtil.ToEnum<AssetTypeEnum>(assetType, AssetTypeEnum.Tractor);
			switch (type)
			{
				case AssetTypeEnum.Tractor:
					return "asset_tractor.png";
				case AssetTypeEnum.Trailer:
					return "asset_trailer.png";
				case AssetTypeEnum.Dolly:
					return "asset_dolly.png";
				default:
					return "asset_tractor.png";
			}
		}

		/// <summary>
		/// Works from the record's stored AssetStatus without calling any service. Four finished
		/// states share good.png, and only Rejected shows bad.png.
		/// </summary>
		public string ReviewAssetStateImage(ReviewableRecord reviewableRecord)
		{
			switch (reviewableRecord.AssetStatus)
			{
				case AssetState.Done:
				case AssetState.Approved:
				case AssetState.NotApproved:
				case AssetState.PartiallyApproved:
					return "good.png";
				case AssetState.Rejected:
					return "bad.png";
				default:
					return "empty.png";
			}
		}

		/// <summary>
		/// Unlike ReviewAssetStateImage, PartiallyApproved is not listed here, so it gets
		/// empty.png. The state comes from the asset-state service on each call.
		/// </summary>
		public string AssetStateImage(InspectionForm inspectionForm)
		{
			AssetState state = GetAssetState(inspectionForm);
			var result = "empty.png";
			switch (state)
			{
				case AssetState.Approved:
					result = "good.png";
					break;
				case AssetState.Rejected:
					result = "bad.png";
					break;
				case AssetState.NotApproved:
				case AssetState.Done:
					result = "good.png";
					break;
				default:
					result = "empty.png";
					break;
			}

			return result;
		}

		/// <summary>
		/// Based on PreviousDefectState. The previous point is shown only when its state was
		/// Warning or Bad.
		/// </summary>
		public bool PreviousInspectionPointIsVisible(InspectionPoint inspectionPoint)
		{
			var previousDefect = PreviousDefect(inspectionPoint);
			switch (previousDefect)
			{
				case DefectState.NoValueOrNA:
					return false;
				case DefectState.GoodStatus:
					return false;
				case DefectState.WarningStatus:
					return true;
				case DefectState.BadStatus:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Hides the point only for Good or NoValueOrNA, including when the string fails to parse
		/// and falls back to NoValueOrNA. Warning, Bad and any other parsed value make it visible.
		/// </summary>
		public bool IsReviewPointVisible(ReviewableInspectionPoint reviewPoint)
		{
			DefectState pointStatus = EnumUtil.ToEnum<DefectState>(reviewPoint.PointStatus, DefectState.NoValueOrNA);
			return !(pointStatus == DefectState.GoodStatus || pointStatus == DefectState.NoValueOrNA);
		}

		/// <summary>
		/// Uses the PreviousDefectColumn lookup rather than PreviousDefectState, and unlike
		/// PreviousInspectionPointIsVisible it also returns true for Good.
		/// </summary>
		public bool PreviousDefectStateImageIsVisible(InspectionPoint inspectionPoint)
		{
			var PreviousDefect = PreviousDefectStateColumn(inspectionPoint);
			switch (PreviousDefect)
			{
				case DefectState.NoValueOrNA:
					return false;
				case DefectState.GoodStatus:
					return true;
				case DefectState.WarningStatus:
					return true;
				case DefectState.BadStatus:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// disableImage switches Good, Warning and Bad to their "_last" variants. For example,
		/// BadStatus with disableImage true gives bad_last.png. NoValueOrNA and unknown values give
		/// blank.png.
		/// </summary>
		public string PreviousDefectStateImage(InspectionPoint inspectionPoint, bool disableImage = false)
		{
			DefectState previousDefect = PreviousDefect(inspectionPoint);
			switch (previousDefect)
			{
				case DefectState.NoValueOrNA:
					return "blank.png";
				case DefectState.GoodStatus:
					return disableImage ? "good_last.png" : "good.png";
				case DefectState.WarningStatus:
					return disableImage ? "warning_last.png" : "warning.png";
				case DefectState.BadStatus:
					return disableImage ? "bad_last.png" : "bad.png";
				default:
					return "blank.png";
			}
		}

		/// <summary>
		/// Only Warning and Bad previous states get an icon, and Good or none yield blank.png.
		/// </summary>
		public string ReviewPointPreviousDefectImage(ReviewableInspectionPoint reviewableInspectionPoint)
		{
			var previousDefect = ReviewPointPreviousDefectState(reviewableInspectionPoint);
			switch (previousDefect)
			{
				case DefectState.WarningStatus:
					return "warning.png";
				case DefectState.BadStatus:
					return "bad.png";
				default:
					return "blank.png";
			}
		}

		/// <summary>
		/// Same mapping as GetDefectStateImage, applied to the review point's CurrentPointStatus
		/// string parsed with a NoValueOrNA fallback.
		/// </summary>
		public string ReviewPointDefectStateImage(ReviewableInspectionPoint point)
		{ 
			switch (EnumUtil.ToEnum<DefectState>(point.CurrentPointStatus, DefectState.NoValueOrNA))
			{
				case DefectState.NoValueOrNA:
					return "empty.png";
				case DefectState.GoodStatus:
					return "good.png";
				case DefectState.WarningStatus:
					return "warning.png";
				case DefectState.BadStatus:
					return "bad.png";
				default:
					return "empty.png";
			}
		}

		/// <summary>
		/// Same mapping as PreviousDefectStateImage, but fed from the previous-defect column lookup
		/// instead of the previous defect state.
		/// </summary>
		public string PreviousDefectStateColumnImage(InspectionPoint inspectionPoint, bool disableImage = false)
		{
			DefectState previousDefectStateColumn = PreviousDefectStateColumn(inspectionPoint);
			switch (previousDefectStateColumn)
			{
				case DefectState.NoValueOrNA:
					return "blank.png";
				case DefectState.GoodStatus:
					return disableImage ? "good_last.png" : "good.png";
				case DefectState.WarningStatus:
					return disableImage ? "warning_last.png" : "warning.png";
				case DefectState.BadStatus:
					return disableImage ? "bad_last.png" : "bad.png";
				default:
					return "blank.png";
			}
		}

		/// <summary>
		/// Thin pass-throughs to IInspectionService. Each call resolves the service if it has not
		/// been resolved yet.
		/// </summary>
		public DefectState PreviousDefect(InspectionPoint inspectionPoint)
		{
			var PreviousDefect = InspectionService.PreviousDefectState(inspectionPoint);
			return PreviousDefect;
		}

		public DefectState PreviousDefectStateColumn(InspectionPoint inspectionPoint)
		{
			var PreviousDefect = InspectionService.PreviousDefectColumn(inspectionPoint);
			return PreviousDefect;
		}

		public DefectState ReviewPointPreviousDefectState(ReviewableInspectionPoint reviewableInspectionPoint)
		{
			var PreviousDefect = InspectionService.ReviewPointPreviousDefectState(reviewableInspectionPoint);
			return PreviousDefect;
		}
	}
}
