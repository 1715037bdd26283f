/*
 * Compares a route before and after an update and prepares the list of changed stops for display.
 * The constructor extracts stop snapshots from both routes through IRoutingService.
 * LoadStopSnapshots then runs FeedStopSnapshotsDetail on a worker thread to classify stops as
 * deleted, moved or added. It fills in address text, an icon and a sequence label for the visible
 * ones, counts each kind of change, sorts by sequence and raises property changes so the bound
 * view refreshes. The counters feed InfoBarSummaryText, and PerformRouteUpdateEvents closes the
 * page unless the dashboard is the current page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmHelpers;
using Ralbebex.Mobile.Communication.Interfaces;
using Ralbebex.Mobile.Communication.Rest;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Persistence.FieldData;
using Ralbebex.Mobile.Routing.Interfaces;
using Ralbebex.Mobile.Routing.Model;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Ui.Core;
using Ralbebex.Mobile.Ui.Dvir.Helpers;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.Views;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Ralbebex.Mobile.Routing.Model.Models;
using GARVEVEX.Foundation.Core.Extensions;
using Unity;
using Ralbebex.Mobile.Ui.Dialogs;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class RouteUpdateDetailsViewModel : MlxViewModel
    {
        #region Properties and Indexers
        #region Protected

        protected ILoggerService Logger { get; } = new PrefixLoggerProxy(nameof(RouteUpdateDetailsViewModel));
        #endregion

        #region Public


        /// <summary>
        /// LoadStopSnapshots replaces this collection rather than filling it, which is why
        /// UpdateBindings raises a change for it.
        /// </summary>
        public ObservableRangeCollection<StopSnapshot> UpdatedStopSnapshots { get; set; } = new ObservableRangeCollection<StopSnapshot>();
        #endregion

        #region Private

        /// <summary>
        /// These three counters are only ever incremented, so each call to LoadStopSnapshots adds
        /// to the totals of earlier calls.
        /// </summary>
        private int AddedStopsCount { get; set; }
        private int ReOrderedStopsCount { get; set; }
        private int RemovedStopsCount { get; set; }

        /// <summary>
        /// Resolved on every access rather than held in a field; the constructor uses it to extract
        /// both snapshot lists.
        /// </summary>
        private IRoutingService RoutingService => Resolver.Resolve<IRoutingService>();

        #region IoC Dependencies

        [Unity.Dependency]
        public IEventUtil EventUtil { get; set; }
        /// <summary>
        /// Set once in the constructor. The diff code guards them with null-conditional access.
        /// </summary>
        public List<StopSnapshot> OldStopSnapshots { get; set; }
        public List<StopSnapshot> NewStopSnapshots { get; set; }

        #endregion

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="RouteUpdateDetailsViewModel"/> class.
        /// </summary>
        public RouteUpdateDetailsViewModel(IRoute originalRoute, IRoute updateAppliedRoute)
        {
            OldStopSnapshots = RoutingService.ExtractStopSnapshotsFromRoute(originalRoute);
            NewStopSnapshots = RoutingService.ExtractStopSnapshotsFromRoute(updateAppliedRoute);
        }

        public bool HasAnyStopSnapshots => this.UpdatedStopSnapshots.Count > 0;

        public string RouteUpdateMessage { get; private set; }

        public string ChangeHeading => Localization.GetString("RouteUpdateDetailPage_ChangeHeading");
        public string CustomerHeading => Localization.GetString("RouteUpdateDetailPage_CustomerHeading");

        public string InfoBarSummaryText
            => Localization.Format("RouteUpdateDetailPage_SummaryInfoText", AddedStopsCount, ReOrderedStopsCount, RemovedStopsCount);

        /// <summary>
        /// True only when the list is empty, the inverse of HasAnyStopSnapshots.
        /// </summary>
        public bool HasAnySignificantChange => !HasAnyStopSnapshots;

        /// <summary>
        /// The top padding comes from ExtDevice.OnPlatform, which picks 20 or 10 depending on the
        /// platform.
        /// </summary>
        public Thickness ManualPadding => new Thickness(5, ExtDevice.OnPlatform<int>(20, 10), 5, 0);
        #endregion

        /// <summary>
        /// These properties are computed or replaced without raising their own notifications, so
        /// the view refreshes only when this method runs.
        /// </summary>
        private void UpdateBindings()
        {
            OnPropertyChanged(nameof(HasAnyStopSnapshots));
            OnPropertyChanged(nameof(HasAnySignificantChange));
            OnPropertyChanged(nameof(UpdatedStopSnapshots));
            OnPropertyChanged(nameof(RouteUpdateMessage));
            OnPropertyChanged(nameof(InfoBarSummaryText));
        }

        /// <summary>
        /// Depot icons depend on the stop type, and only recharge and unload depots show the added
        /// or deleted state. Other stops choose their icon by state, and moved stops are split by
        /// direction. Depot names are returned through ImageSource's implicit string conversion,
        /// while stop names go through ImageUtil.GetImageSource.
        /// </summary>
        private ImageSource GetUpdatedStopIcon(StopSnapshot stop, StopSnapshotState snapState)
        {
            string imageName;
            if (stop.IsDepot)
            {
                switch (stop.StopType)
                {
                    case StopTypes.RECHARGE:
                    case StopTypes.Unload:
                        switch (snapState)
                        {
                            case StopSnapshotState.Added:
                                imageName = "Depot_recharge_added.png";
                                break;

                            case StopSnapshotState.Deleted:
                                imageName = "Depot_recharge_deleted.png";
                                break;

                            default:
                                imageName = "Depot_recharge.png";
                                break;
                        }

                        break;

                    case StopTypes.STARTDEPOT:
                        imageName = "Depot_start.png";
                        break;

                    // FINALDEPOT and any depot type not listed above share the end icon.
                    case StopTypes.FINALDEPOT:
                    default:
                        imageName = "Depot_end.png";
                        break;
                }

                return imageName;
            }
            else
            {
                switch (snapState)
                {
                    case StopSnapshotState.Added:
                        imageName = "Stop_Added.png";
                        break;
                    case StopSnapshotState.Deleted:
                        imageName = "Deleted.png";
                        break;
                    case StopSnapshotState.Moved:
                        // Example: OldSequence 3 and Sequence 5 give the down icon. Equal
                        // sequences fall to the up icon.
                        if (stop.OldSequence < stop.Sequence)
                        {
                            // Downward moved.
                            imageName = "Stop_Moved_Down.png";
                        }
                        else
                        {
                            imageName = "Stop_Moved_Up.png";
                        }
                        break;
                    default:
                        imageName = "Stop.png";
                        break;
                }
            }

            return ImageUtil.GetImageSource(imageName);
        }

        public async Task LoadStopSnapshots()
        {
            try
            {
                IRoute curRoute = Resolver.Resolve<IRoute>();
                // Stamped before the diff runs, so the time is recorded even if building the
                // details fails.
                curRoute.LastUpdateAppliedTime = DateTime.Now;

                List<StopSnapshot> allSnapshots = await FeedStopSnapshotsDetail();

                // limit to length of org StopsAheadListLength setting

                IEnumerable<StopSnapshot> visibleSnapshots = null;
                // Take runs before sorting, so the limit keeps the first entries in diff order
                // (old-route entries first, then new stops). Example: a limit of 3 with 5 changes
                // shows and counts only those first 3. A value of 0 or less shows everything.
                if (Config.NumberOfStopsAhead > 0)
                {
                    // Take is lazy and is enumerated twice, by the loop and by OrderBy. Because
                    // allSnapshots is a list, both passes see the same objects, so the decorations
                    // set in the loop are kept.
                    visibleSnapshots = allSnapshots.Take(Config.NumberOfStopsAhead);
                }
                else
                {
                    visibleSnapshots = allSnapshots;
                }

                if (allSnapshots.Count > 0)
                {
                    foreach (var stopSnapshot in visibleSnapshots)
                    {
                        StopSnapshotState snapState = stopSnapshot.SnapState;

                        stopSnapshot.CustomerAddressStreetText = StopUtil.BuildStopAddressStreet(stopSnapshot.Address, stopSnapshot.Address2, Localization);
                        stopSnapshot.CustomerAddressCityText = StopUtil.BuildStopAddressCity(stopSnapshot.City, stopSnapshot.State, stopSnapshot.PCode, Localization);

                        stopSnapshot.StopSnapStateImage = GetUpdatedStopIcon(stopSnapshot, snapState);

                        // Start and final depots and deleted stops get no sequence label.
                        if (!stopSnapshot.IsStartOrFinalDepot && stopSnapshot.SnapState != StopSnapshotState.Deleted)
                        {
                            stopSnapshot.StopSnapSequence = stopSnapshot.Sequence.ToString();
                        }

                        // Added start and final depots are not counted, but moved and deleted
                        // entries are counted whatever their type.
                        if (snapState == StopSnapshotState.Added && !stopSnapshot.IsStartOrFinalDepot)
                        {
                            AddedStopsCount++;
                        }

                        if (snapState == StopSnapshotState.Moved)
                        {
                            ReOrderedStopsCount++;
                        }

                        if (snapState == StopSnapshotState.Deleted)
                        {
                            RemovedStopsCount++;
                        }
                    }
                }

                // Sorted by Sequence. Deleted stops keep their old sequence, so they appear at
                // their former position among the remaining stops.
                var ordered = visibleSnapshots.OrderBy(s => s.Sequence).ToList();
                UpdatedStopSnapshots = new ObservableRangeCollection<StopSnapshot>(ordered);

                RouteUpdateMessage = UpdatedStopSnapshots.Count > 0
                    ? Localization.GetString("DeferredRouteUpdate_ReceivedUpdate")
                    : Localization.GetString("RouteUpdateDetailPage_NoStopsChangeUpdateMessage");

                UpdateBindings();
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the view keeps its previous collection
                // and bindings.
                Logger.Error(ex, "Error on generating route update details");
            }
            finally
            {
                // Runs on success and failure alike, so the busy indicator is always cleared.
                ResetBusy();
            }
        }

        public void OnDoneClicked()
        {
            PerformRouteUpdateEvents();
        }

        /// <summary>
        /// Sets the busy state and always returns true. The busy state is not cleared here.
        /// </summary>
        public bool PerformRouteUpdateEvents()
        {
            SetBusy(true, "Common_Loading");

            if (!(Navigation.GetCurrentPage() is DashboardView))
            {
                Navigation.RemoveCurrentPage();
            }

            return true;
        }

        /// <summary>
        /// Find the stop snapshot that is mirror to old one
        /// </summary>
        private StopSnapshot GetMirrorStopSnapShot(StopSnapshot oldSnap, IEnumerable<StopSnapshot> newStopSnapshots)
        {
            if (newStopSnapshots == null)
            {
                return null;
            }

            // Matching uses StopSnapshot.CompareTo, and the first new snapshot that compares equal
            // wins.
            return newStopSnapshots.FirstOrDefault(s => s.CompareTo(oldSnap) == 0);
        }

        /// <summary>
        /// The work runs inside Task.Run, and all entries are collected into one list. The first
        /// pass walks the old stops to find deleted, moved or re-typed ones. The second pass adds
        /// new stops that have no old counterpart. The snapshot variable is shared by both lambdas
        /// and is reassigned before every use.
        /// </summary>
        private async Task<List<StopSnapshot>> FeedStopSnapshotsDetail()
        {
            List<StopSnapshot> stopSnapshots = new List<StopSnapshot>();

            StopSnapshot snapshot = null;
            await Task.Run(() =>
            {
                OldStopSnapshots?.ForEach(stop =>
                {
                    if (NewStopSnapshots != null)
                    {
                        var mirrorSnapshot = GetMirrorStopSnapShot(stop, NewStopSnapshots);
                        if (mirrorSnapshot == null)
                        {
                            // OldSnap is deleted.
                            snapshot = CreateStopSnapshot(stop, StopSnapshotState.Deleted);
                            // A deleted stop keeps its old position as both OldSequence and
                            // Sequence, so sorting places it where it used to be.
                            snapshot.OldSequence = snapshot.Sequence = stop.Sequence;
                            stopSnapshots.Add(snapshot);
                        }
                        else
                        {
                            // OldSnap is changed
                            if (stop.Sequence != mirrorSnapshot.Sequence && !mirrorSnapshot.HasFinalStatus)
                            {
                                // Skipped when the new stop has a final status. Example: a
                                // non-depot moving from sequence 2 to 4 becomes Moved with
                                // OldSequence 2 and Sequence 4. A depot that changes position is
                                // reported as Added instead.
                                StopSnapshotState newSnapShotState = stop.IsDepot
                                    ? StopSnapshotState.Added
                                    : StopSnapshotState.Moved;
                                snapshot = CreateStopSnapshot(mirrorSnapshot, newSnapShotState);
                                snapshot.OldSequence = stop.Sequence;
                                snapshot.Sequence = mirrorSnapshot.Sequence;
                                stopSnapshots.Add(snapshot);
                            }
                            else if (stop.Sequence == mirrorSnapshot.Sequence && stop.IsDepot && !mirrorSnapshot.IsDepot)
                            {
                                // Same position, but an old depot now maps to a non-depot stop, so
                                // the entry is shown as an added stop.
                                snapshot = CreateStopSnapshot(mirrorSnapshot, StopSnapshotState.Added);
                                snapshot.OldSequence = stop.Sequence;
                                snapshot.Sequence = mirrorSnapshot.Sequence;
                                stopSnapshots.Add(snapshot);
                            }
                        }
                    }
                });

                (NewStopSnapshots?.Where(s => OldStopSnapshots.All(old => old.StopId != s.StopId && !s.HasFinalStatus)))
                    .ForEach(addedStop =>
                {
                    // Here new stops are matched to old ones by StopId, while the first pass uses
                    // CompareTo. OldSequence is left at its default for these entries.
                    snapshot = CreateStopSnapshot(addedStop, StopSnapshotState.Added);
                    snapshot.Sequence = addedStop.Sequence;
                    stopSnapshots.Add(snapshot);
                });
            });

            return stopSnapshots;
        }

        /// <summary>
        /// Copies only display fields and the depot type. Sequence and OldSequence are not copied,
        /// so callers set them afterwards. The customer name is computed from the source snapshot
        /// through StopTierModel.GetTitle.
        /// </summary>
        private StopSnapshot CreateStopSnapshot(StopSnapshot snap, StopSnapshotState state)
        {
            var stopSnapshot = new StopSnapshot
            {
                SnapState = state,
                IsDepot = snap.IsDepot,
                StopType = snap.StopType,
                StopKey = snap.StopKey,
                CustomerNameText = StopTierModel.GetTitle(snap, Localization),
                Address = snap.Address,
                Address2 = snap.Address2,
                City = snap.City,
                PCode = snap.PCode,
                State = snap.State
            };

            return stopSnapshot;
        }
    }
}
