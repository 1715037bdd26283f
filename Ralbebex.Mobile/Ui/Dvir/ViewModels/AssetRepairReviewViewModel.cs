/*
 * Builds and drives the repair-review screen for one asset's complete review record, taken from
 * InspectionService. LoadAssetReviewRecordList turns that record into a single tier of point
 * models, filtered by asset state. Tapping a point with notes opens a carousel of every
 * note-bearing point. Submitting validates the record and then, by asset state, shows dialogs,
 * finishes or clears the record, or fetches the asset from DvirPollService on a background task.
 * The fetch result comes back through the two event-broker subscriptions, which request the asset
 * life cycle and then return to SelectAssetView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Collections;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Scanning.Interfaces;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Dvir.Events;
using Ralbebex.Mobile.Dvir.Model.Enums;
using Ralbebex.Mobile.Dvir.Model.Interfaces;
using Ralbebex.Mobile.Dvir.Model.Models;
using Ralbebex.Mobile.Persistence.Dvir.Interfaces;
using Ralbebex.Mobile.Ui.Dvir.Models;
using Ralbebex.Mobile.Ui.Dvir.Utils;
using Ralbebex.Mobile.Ui.Dvir.Views;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Dvir.ViewModels
{
	public class AssetRepairReviewViewModel : DvscViewModel
	{
		#region Public Properties

		/// <summary>
		/// The setter replaces the whole collection and raises the change, so
		/// LoadReviewPointSummaryList assigns a fresh collection instead of editing this one in
		/// place.
		/// </summary>
		private CustomObservableCollection<AssetRepairReviewTierModel> tierModels = new CustomObservableCollection<AssetRepairReviewTierModel>();

		public CustomObservableCollection<AssetRepairReviewTierModel> TierModels
		{
			get { return tierModels; }
			set
			{
				tierModels = value;
				OnPropertyChanged(nameof(TierModels));
			}
		}

		public override string SubmitButtonText => Localization.GetString("Common_Continue");
		#endregion

		#region Event Handlers

		/// <summary>
		/// The carousel holds only points that have notes, so the position is the tapped point's
		/// index among those points, not among all of them. For example, with Points A (notes), B
		/// (none) and C (notes), tapping C gives entries [A, C] and position 1.
		/// </summary>
		private void ShowPreviousDefectRecord(AssetRepairReviewPointTierModel tier)
		{
			if (tier == null)
				return;

			if (tier.HasNotes)
			{
				var position = 0;
				var current = 0;
				// GroupIndex must index an existing tier; LoadReviewPointSummaryList builds one
				// tier and gives every point GroupIndex 0.
				var tierModel = TierModels[tier.GroupIndex];
				var entrymodel = new List<ReviewRepairDefectRecordTierModel>();

				foreach (var point in tierModel.Points)
				{
					if (point.HasNotes)
					{
						// This is a reference comparison, so position stays 0 if the tapped model
						// is not in this tier.
						if (point == tier)
							position = current;
						entrymodel.Add(new ReviewRepairDefectRecordTierModel(point.Point));
						current++;
					}
				}

				var viewModel = Container.Resolve<CarouselRepairDefectRecordViewModel>();
				viewModel.ReviewRepairedPoints.AddRange(entrymodel, System.Collections.Specialized.NotifyCollectionChangedAction.Add);
				viewModel.Position = position;

				// The filled view model is passed as the "viewModel" parameter override, so the
				// view binds to this instance rather than a newly resolved one.
				var view = Container.Resolve<CarouselRepairDefectRecordView>(new ParameterOverride("viewModel", viewModel));
				Navigation.PushAsync(view);
			}
			else
				AlertDialog.Alert("Information_Title", "Common_NoNotes");
		}

		private void LoadReviewPointSummaryList(ReviewableRecord record)
		{
			var tiers = new List<AssetRepairReviewTierModel>();
			// For a Missing asset the last inspector is named; otherwise the last reported driver
			// is named. A null name becomes an empty string.
			var lastKnownInspector = (record.AssetStatus == ModelEnums.AssetState.Missing ? record.LastInspectorName : record.LastReportedDriver) ?? string.Empty;
			var groupIndex = 0;
			var tier = new AssetRepairReviewTierModel(record)
			{
				LastCheckedInfo = DVSCFormatter.LastCheckAssetInfoLabel(record.LastReportedTime, lastKnownInspector, false, false),
				Notice = PrepareNotice(record)
			};

			// The lambda captures tier and reads SelectedItem only when the command runs, so it
			// opens whichever point is selected at that moment.
			tier.SelectedCommand = BuildCommand(() => { ShowPreviousDefectRecord(tier.SelectedItem); });

			record.ReviewablePoints?.ForEach(rp =>
			{
				// ValidateEntries is handed to each point model as a callback. groupIndex is still
				// 0 here because it is incremented only after the loop.
				var tierModel = new AssetRepairReviewPointTierModel(rp, ValidateEntries) { Name = rp.PointName, GroupIndex = groupIndex };
				tierModel.ShowDefectRecordCommand = BuildCommand(tierModel.ShowDefectRecord);
				tierModel.ToggleDefectStateCommand = BuildCommand(tierModel.ToggleDefectState, null, 0.0);

				// For InUse or Available assets, points are shown only if AssetStateUtil says they
				// are visible. For any other state every point is shown, and points that were
				// critical get a repaired or not-repaired label.
				if ((record.AssetStatus == ModelEnums.AssetState.InUse || record.AssetStatus == ModelEnums.AssetState.Available))
				{
					if (AssetStateUtil.IsReviewPointVisible(rp))
						tier.Points.Add(tierModel);
				}
				else
				{
					if (tierModel.WasCritical)
					{
						var resourceKey = tierModel.IsPointFixed ? "AssetRepairReviewView_RepairedPoints" : "AssetRepairReviewView_NotRepairedPoints";
						tierModel.RepairState = Localization.GetString(resourceKey);
					}
					tier.Points.Add(tierModel);
				}
			});

			tiers.Add(tier);
			groupIndex++;

			TierModels = new CustomObservableCollection<AssetRepairReviewTierModel>(tiers);
		}

		/// <summary>
		/// The asset key is read before the record is deleted. HandleAssetFailure gets true for a
		/// normal clear and false when cancelling, and its callback returns to SelectAssetView.
		/// </summary>
		private void ClearReviewRecord(bool cancel = false)
		{
			var assetKey = InspectionService.GetCompleteAssetReviewRecord().AssetKey;
			InspectionService.DeleteCompleteReviewRecord();
			InspectionService.HandleAssetFailure(assetKey, !cancel, () =>
			{
				Navigation.ReturnToPage<SelectAssetView>();
			});
		}

		/// <summary>
		/// Returns true as soon as the dialog is shown, before the user answers. Only Yes clears
		/// the record. On failure the busy state is reset and an alert is shown.
		/// </summary>
		public bool CancelReview()
		{
			var assetKey = InspectionService.GetCompleteAssetReviewRecord().AssetKey;
			var dialog = new YesNoDialog
			{
				Title = "AssetRepairReview_CancelReviewTitle",
				Message = "AssetRepairReview_CancelReview",
				MessageData = assetKey,
				OnOk = () =>
				{
					try
					{
						SetBusy(true);

						ClearReviewRecord(true);
					}
					catch (Exception ex)
					{
						SetBusy(false);
						Logger.Error(ex, $"Error in Deleting Review Record - {nameof(AssetRepairReviewViewModel)}");
						AlertDialog.Alert("AssetRepairReview_CancelReviewFailTitle",
							"AssetRepairReview_CancelReviewFail");
					}
				}
			};
			dialog.Show();
			return true;
		}

		/// <summary>
		/// async void, so the IsBusy guard drops repeat taps while a submit runs. Only Missing
		/// records are validated here; for other states IsValid keeps its earlier result.
		/// Cancellation is only logged. Any other exception shows an alert naming the asset key
		/// from GetAssetReviewRecord.
		/// </summary>
		protected override async void OnSubmit(object parameter)
		{
			bool showAlert = false;
			if (IsBusy)
				return;
			try
			{
				SetBusy(true, Localization.GetString("Asset_SubmittingReviewRecord"));

				var reviewableRecord = InspectionService.GetCompleteAssetReviewRecord();

				if (reviewableRecord != null &&
					reviewableRecord.AssetStatus == ModelEnums.AssetState.Missing)
				{
					ValidateEntries(reviewableRecord);
				}

				if (IsValid)
				{
					// The asset call is placed only when there is a connection; otherwise the
					// network status message is shown instead.
					if (NetworkUtil.ConnectionStatus())
						await PlaceGetAssetCall();
					else
						AlertDialog.Alert("Alert_Title", NetworkUtil.NetworkStatusMessage);
				}
			}
			catch (OperationCanceledException ex)
			{
				Logger.Error(ex, "Operation cancelled completion of asset review");
			}
			catch (Exception ex)
			{
				showAlert = true;
				Logger.Error(ex, "Error getting asset");
			}
			finally
			{
				SetBusy(false);
				if (showAlert)
					new AlertDialog {
						Title = "Alert_Title",
						Message = Localization.Format("Alert_UnableToAddAsset", InspectionService.GetAssetReviewRecord()?.AssetKey)
					}.Show();
			}
		}

		/// <summary>
		/// Returns at once because the Task.Run is not awaited. On the background task the review
		/// record is deleted first, then the asset is requested with a timeout. The fetched asset
		/// is handled by OnInspectionRecordReceived.
		/// </summary>
		void FetchAsset(ReviewableRecord reviewableRecord)
		{
			SetBusyEx(true, "Asset_RetrievingAsset", true);

			Task.Run(async () =>
			{
				try
				{
					await InspectionService.DeleteCompleteReviewRecord();

					await TaskUtil.TimeoutAfter(DvirPollService.GetAsset(reviewableRecord.AssetKey, SyncCancelTokenSource.GetToken()), TimeOutPeriodMilliSeconds, TimeOutAction);
				}
				catch (Exception ex) when (!(ex is OperationCanceledException))
				{
					Logger.Error(ex, "Error getting asset");
					Device.BeginInvokeOnMainThread(() =>
					{
						SetBusy(false);
						AlertDialog.Alert("Alert_Title", Localization.Format("Alert_UnableToAddAsset", reviewableRecord.AssetKey));
					});
				}
			});
		}

		/// <summary>
		/// Any state not listed here gives an empty notice.
		/// </summary>
		string PrepareNotice(ReviewableRecord record)
		{
			var notice = string.Empty;
			switch (record.AssetStatus)
			{
				case ModelEnums.AssetState.Available:
				case ModelEnums.AssetState.Safe:
				case ModelEnums.AssetState.InUse:
					notice = Localization.GetString("AssetRepairReview_AvailableStatusNotice");
					break;
				case ModelEnums.AssetState.Missing:
					notice = Localization.GetString("AssetRepairReview_ReviewableStatusNotice");
					break;
				case ModelEnums.AssetState.Unsafe:
					notice = Localization.GetString("AssetRepairReview_UnsafeStatusNotice");
					break;
			}
			return notice;
		}

		/// <summary>
		/// Unsafe: confirm, then clear as a failure. Safe: Yes fetches the asset, No clears as a
		/// cancel. Missing with a temporary Unsafe status: the dialog finishes the record, then
		/// clears it. Missing otherwise: finish, and fetch only if finishing returns true. Any
		/// other state: Available finishes first, then all of them fetch.
		/// </summary>
		async Task PlaceGetAssetCall()
		{
			var reviewableRecord = InspectionService.GetCompleteAssetReviewRecord();
			var state = reviewableRecord.AssetStatus;

			switch (state)
			{
				case ModelEnums.AssetState.Unsafe:
					new ConfirmationDialog
					{
						Title = "Common_UnsafeAssetTitle",
						Message = "AssetRepairReview_UnsafeAsset",
						OnOk = () =>
						{
							ClearReviewRecord();
						}
					}.Show();
					break;

				case ModelEnums.AssetState.Safe:
					new YesNoDialog
					{
						Title = "AssetRepairReview_SafeAssetTitle",
						Message = "AssetRepairReview_SafeAsset",
						OnOk = () =>
						{
							FetchAsset(reviewableRecord);
						},
						OnCancel = () =>
						{
							ClearReviewRecord(true);
						}
					}.Show();
					break;

				case ModelEnums.AssetState.Missing:
					if (reviewableRecord.TemporaryAssetStatus == ModelEnums.AssetState.Unsafe)
					{
						new OptionDialog
						{
							Title = "Common_UnsafeAssetTitle",
							Message = "AssetRepairReview_UnsafeAsset",
							OnOk = async () =>
							{
								try
								{
									// The result of FinishReviewRecord is ignored here; the record
									// is cleared whenever finishing does not throw.
									await InspectionService.FinishReviewRecord(reviewableRecord);
									ClearReviewRecord();
								}
								catch (Exception ex)
								{
									Logger.Error(ex, $"Error finishing review record - {nameof(AssetRepairReviewViewModel)}");
									AlertDialog.Alert("Alert_Title", Localization.Format("Alert_UnableToAddAsset", reviewableRecord.AssetKey));
								}
							}
						}.Show();
					}
					else if (await InspectionService.FinishReviewRecord(reviewableRecord))
					{
						FetchAsset(reviewableRecord);
					}
					break;

				default:
					if (state == ModelEnums.AssetState.Available)
						await InspectionService.FinishReviewRecord(reviewableRecord);
					FetchAsset(reviewableRecord);
					break;
			}
		}

		/// <summary>
		/// A null record leaves TierModels untouched and shows no alert. Only an exception raises
		/// the no-record alert.
		/// </summary>
		public void LoadAssetReviewRecordList()
		{
			var errorOccurred = false;
			try
			{
				var record = InspectionService.GetCompleteAssetReviewRecord();
				if (record != null)
				{
					LoadReviewPointSummaryList(record);
				}
			}
			catch (Exception ex)
			{
				errorOccurred = true;
				Logger.Error(ex, $"An Error occured in processing review Record - {nameof(AssetRepairReviewViewModel)} ");
			}
			if (errorOccurred)
			{
				AlertDialog.Alert("Alert_NoRepairReviewRecordTitle", "Alert_NoRepairReviewRecord");
			}
		}

		#endregion

		#region Events

		[GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker.SubscribesTo("InspectionFormReceived", typeof(EventHandler<InspectionFormRecievedArgs>))]
		public void OnInspectionRecordReceived(object sender, InspectionFormRecievedArgs e)
		{
			// The broker calls every subscriber, so only the page on screen reacts.
			if (!IsCurrentPage)
				return;

			Logger.Information(GetType().FullName + ": Inspection Form Received");

			// A non-empty error description ends the flow with an alert. The UI work is sent to
			// the main thread.
			if (!String.IsNullOrEmpty(e.AssetErrorDescription))
			{
				Device.BeginInvokeOnMainThread(() =>
				{
					SetBusy(false);
					AlertDialog.Alert("Dialog_NoAsset", e.AssetErrorDescription);
				});
				return;
			}

			// On success the review record is deleted and the life cycle is requested without a
			// cancellation token. Its answer arrives as AssetLifeCycleReceivedEvent, handled
			// below.
			InspectionService.DeleteCompleteReviewRecord();

			DvirPollService.GetAssetLifeCycle(e.AssetKey, System.Threading.CancellationToken.None);
		}

		[GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker.SubscribesTo("AssetLifeCycleReceivedEvent", typeof(EventHandler<LastInspectionFormRecievedArgs>))]
		public void OnLastInspectionRecordReceived(object sender, LastInspectionFormRecievedArgs e)
		{
			if (!IsCurrentPage)
				return;

			Logger.Information($"Last Inspection Form Received - {nameof(AssetRepairReviewViewModel)}");

			// A null anywhere in this chain yields null, which is treated as not Safe.
			var parsedAssetState = e?.InspectionRecord?.InspectionForm?.AssetState?.ToEnum<ModelEnums.AssetState>();

			string message = null;

			if (parsedAssetState.HasValue && parsedAssetState == ModelEnums.AssetState.Safe)
			{
				if (e?.InspectionRecord?.InspectionForm?.AssetKey is string assetKey)
					message = Localization.Format("Common_AssetInSafeState", assetKey);

			}

			// A Safe asset with a string key shows an alert and navigates back on OK. In every
			// other case the page navigates back directly.
			Device.BeginInvokeOnMainThread(() =>
			{
				SetBusy(false);

				if (message != null)
				{
					new AlertDialog
					{
						Title = "Common_Asset",
						Message = message,
						OnOk = () =>
							{
								Navigation.ReturnToPage<SelectAssetView>();
							}
					}.Show();
				}
				else
					Navigation.ReturnToPage<SelectAssetView>();
			});
		}

		#endregion

		#region DVSC Specific UI Logic

		/// <summary>
		/// Only points that were critical and are now fixed are counted. The check passes only when
		/// none of them is still unchecked (NoValueOrNA). The message shows the count of points
		/// checked against the total, for example 2 of 3.
		/// </summary>
		public void ValidateEntries(ReviewableRecord record)
		{
			ClearErrors(true);
			// This query is lazy, so Any and both Count calls each run the InspectionService
			// checks again. A null point list or no matching points means no new error is added
			// after ClearErrors.
			var Critical = record.ReviewablePoints?.Where(p => InspectionService.WasReviewPointCritical(p) &&
															   InspectionService.IsReviewPointFixed(p));

			if (Critical != null && Critical.Any())
			{
				var defectStatusCount = Critical.Count(p => p.CurrentPointStatus.ToEnum<ModelEnums.DefectState>() == ModelEnums.DefectState.NoValueOrNA);
				var criticalCount = Critical.Count();

				Validate(defectStatusCount == 0, Localization.Format("InspectionPoint_CompleteAllSafetyChecks", criticalCount - defectStatusCount, criticalCount), "");
			}
		}

		#endregion
	}
}
