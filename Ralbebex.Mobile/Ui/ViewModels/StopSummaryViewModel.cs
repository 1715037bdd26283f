/*
 * Builds the stop summary screen, which compares expected and actual values for the selected stop,
 * grouped by label, in three tables: items, pallets and measures. LoadData must run first. It
 * captures the route's selected stop, creates fresh maps and fills all three maps in one pass over
 * the stop's items. It then shows the item table and sets the signature flags. The Show methods
 * copy one map into the bound Items collection. IsPortraitLayout, StopIsDone and the signature
 * flags decide whether the summary grid, the signature pad or both are visible.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.ObjectModel;

using GARVEVEX.Foundation.Core.Collections;
using GARVEVEX.Foundation.Core.Extensions;
using GARVEVEX.Foundation.Core.Interfaces;
using GARVEVEX.Foundation.Core.Models;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs;

using Ralbebex.Mobile.Core.Extensions;
using Ralbebex.Mobile.Core.Enums;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Core.Util;

using Ralbebex.Mobile.Routing.Model.Actions;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Helpers;

using Ralbebex.Mobile.Ui.Dialogs;
using Ralbebex.Mobile.Ui.Helpers;
using Ralbebex.Mobile.Ui.Models;
using Ralbebex.Mobile.Ui.Util;

using Ralbebex.Mobile.Persistence;
using Ralbebex.Mobile.Persistence.Entities;
using Ralbebex.Mobile.Persistence.Interfaces;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class StopSummaryViewModel : MlxViewModel
    {
        private bool isPortraitLayout;
        public Stop Stop { get; private set; }
        private MeasureConfigurationMap _measureConfigMap;
        private IRoute Route { get; } = Resolver.Resolve<IRoute>();

        private StopSummary StopSummary { get; set; }
        /// <summary>
        /// This is null until LoadData has run, because StopSummary is only created there.
        /// </summary>
        public ObservableCollection<StopSummaryTierModel> Items { get { return StopSummary; } }


        public string ExpectedHeading { get { return Localization.GetString("StopSummary_ExpectedHeader"); } }
        public string ActualHeading { get { return Localization.GetString("StopSummary_ActualHeader"); } }

        public string LeftInfo { get { return Helpers.ItemUtil.GetItemListParentLabel(Route, Formatter, Localization); } }
        public string RightInfo { get { return (""); } }

        public bool PalletSummaryEnabled { get { return Config.Is2020Mode; } }
        public bool AllowSignatureBypass { get; set; }
        public bool CollectSignatureWhenDone { get; set; }
        /// <summary>
        /// The pad appears only once the stop is done and the capture mode asks for a signature.
        /// </summary>
        public bool SignaturePadVisible { get { return CollectSignatureWhenDone && StopIsDone; } }
        /// <summary>
        /// Portrait shows the grid next to the pad. In landscape the grid is hidden while the pad
        /// is visible.
        /// </summary>
        public bool SummaryGridVisible { get { return IsPortraitLayout || !SignaturePadVisible; } }

        public override bool ShowTimerForPage => Config.DisplayTimeAtStop;
        public override string CurrentTimeForPage => Routing.Helpers.TimeSpentAtStopUtil.GetTimeForFD(Stop, true);
        public override bool UpdateTimeForPage => false;

        /// <summary>
        /// Keeps the note locally so the next AddNote call starts from it, and also writes it to
        /// the route's selected stop.
        /// </summary>
        protected void UpdateNote(string text)
        {
            signatureNote = text;
            Resolver.Resolve<IRoute>().SelectedStop.SignatureNote = signatureNote;
        }

        string signatureNote = string.Empty;

        public void AddNote()
        {
            AddNoteViewModel.AddNote(UpdateNote, signatureNote);
        }

        private StopSummaryMap ItemSummaryMap { get; set; }
        private StopSummaryMap PalletSummaryMap { get; set; }
        private StopSummaryMap MeasureSummaryMap { get; set; }
        private Dictionary<string, StopSummaryTierModel> PalletMap { get; set; }

        /// <summary>
        /// If no stop is selected it logs and returns, and none of the maps are built.
        /// </summary>
        public void LoadData()
        {
            Stop = Route.SelectedStop;
            if (Stop == null)
            {
                Logger.Error("Stop Summary -- no selected stop");
                return;
            }

            var totalLabel = Localization.PromptString("StopSummary_TotalLabel", false);

            StopSummary = new StopSummary();
            ItemSummaryMap = new StopSummaryMap { TotalLabel = totalLabel };
            PalletSummaryMap = new StopSummaryMap { TotalLabel = totalLabel };
            // This map has no TotalLabel, so its table gets no total row. ShowAsInt false lets
            // measure values keep their decimals.
            MeasureSummaryMap = new StopSummaryMap { ShowAsInt = false };

            PalletMap = new Dictionary<string, StopSummaryTierModel>();

            CalculateSummaries();
            ShowItemSummary();

            // Called after the summaries are built; JobDependent mode needs Stop to walk the jobs.
            SetSignatureCaptureModeFlags();
        }

        internal void SaveSignature(byte[] signatureBytes)
        {
            Resolver.Resolve<ICustomerSignatureService>().AddCustomerSignature(signatureBytes, Stop.Id);
        }

        private void SetSignatureCaptureModeFlags()
        {
            // Defaults mean a required signature: it is collected and cannot be bypassed.
            CollectSignatureWhenDone = true;
            AllowSignatureBypass = false;

            switch (Config.SignatureCaptureMode)
            {
                default:
                    break;

                case SignatureCaptureMode.Never:
                    CollectSignatureWhenDone = false;
                    break;

                case SignatureCaptureMode.Optional:
                    AllowSignatureBypass = true;
                    break;

                // Combines the job modes. Required plus Optional jobs give collect with no bypass.
                // Optional jobs alone give collect with bypass. Neither gives no collection.
                case SignatureCaptureMode.JobDependent:
                    {
                        bool optional = false, required = false;
                        Stop.ForEachJob(job => {
                            if (job.SignatureCaptureMode == SignatureCaptureMode.Required)
                            {
                                required = true;
                            }

                            if (job.SignatureCaptureMode == SignatureCaptureMode.Optional)
                            {
                                optional = true;
                            }
                        });
                        CollectSignatureWhenDone = optional || required;
                        AllowSignatureBypass = optional && !required;
                    }
                    break;
            }
        }

        public void ShowItemSummary()
        {
            SelectSummary(ItemSummaryMap);
        }

        public void ShowPalletSummary()
        {
            SelectSummary(PalletSummaryMap, true);
        }

        public void ShowMeasureSummary()
        {
            SelectSummary(MeasureSummaryMap, true);
        }

        /// <summary>
        /// The item table passes clearIfEmpty false, so even with no items it shows the total row
        /// with zeros. Empty pallet and measure maps clear the grid instead.
        /// </summary>
        private void SelectSummary(StopSummaryMap summary, bool clearIfEmpty = false)
        {
            if (clearIfEmpty && summary.Count == 0)
            {
                StopSummary.Clear();
            }
            else
            {
                StopSummary.Overwrite(summary.OrderedList, false);
            }

            // Overwrite is called with notify false, so this explicit notification makes the view
            // rebind Items.
            OnPropertyChanged("Items");
        }


        /// <summary>
        /// Item, measure and pallet counts are gathered in one pass. The pallet summary is built
        /// afterwards because it needs every item label and the complete PalletMap.
        /// </summary>
        private void CalculateSummaries()
        {
            Stop.ForEachItem(item => {
                UpdateItemSummaryMap(item);
                UpdateMeasureSummaryMap(item);

                if (PalletSummaryEnabled)
                {
                    UpdatePalletCountMap(item);
                }
            });

            if (PalletSummaryEnabled)
            {
                UpdatePalletSummaryMap();
            }
        }

        /// <summary>
        /// Sums tiers keyed by display label, so items that share a label merge into one row.
        /// </summary>
        internal class StopSummaryMap : Dictionary<string, StopSummaryTierModel>
        {
            /// <summary>
            /// Example: label X receives (3, 2) and then (1, null), giving expected 4 and actual 2,
            /// because a null actual counts as 0.
            /// </summary>
            internal void Update(string label, decimal expected, decimal? actual)
            {
                StopSummaryTierModel tier = null;
                if (!TryGetValue(label, out tier))
                {
                    tier = new StopSummaryTierModel
                    {
                        Label = label,
                        ShowAsInt = ShowAsInt
                    };

                    Add(label, tier);
                }

                tier.ExpectedValue += expected;
                tier.ActualValue += actual.HasValue ? actual.Value : 0;
            }

            public string TotalLabel { get; set; }

            /// <summary>
            /// Builds a new list on each read. It is sorted by the tier model's own ordering, and
            /// the total row is then placed first.
            /// </summary>
            internal List<StopSummaryTierModel> OrderedList
            {
                get
                {
                    var list = new List<StopSummaryTierModel>();
                    list.AddRange(Values);
                    list.Sort();

                    if (TotalLabel != null)
                    {
                        AddTotal(list);
                    }

                    return list;
                }
            }

            /// <summary>
            /// The total row sums the tiers already in the list and is inserted at index 0, so
            /// sorting never moves it.
            /// </summary>
            internal void AddTotal(List<StopSummaryTierModel> list)
            {
                var total = new StopSummaryTierModel { Label = TotalLabel };

                foreach (var tier in list)
                {
                    total.ExpectedValue += tier.ExpectedValue;
                    total.ActualValue += tier.ActualValue;
                }

                list.Insert(0, total);
            }

            public bool ShowAsInt { get; set; } = true;
        }

        private void UpdateItemSummaryMap(Item item)
        {
            ItemSummaryMap.Update(GetItemTypeLabel(item), item.Pcs, item.ActualPcs);
        }

        private void UpdateMeasureSummaryMap(Item item)
        {
            // Only items with status R4 add their actual measure values. Other statuses add only
            // the planned value and an actual of 0.
            if (item.HasMeasures)
            {
                foreach (var measure in item.Measures.MeasureItems)
                {
                    var label = GetMeasureLabel(item, measure);
                    var actual = item.Status == RoutingStatus.R4 ? measure.ActualValue : 0;
                    MeasureSummaryMap.Update(label, measure.PlannedValue, actual);
                }
            }
        }

        /// <summary>
        /// Composes the label from the raw item type text and turns it into a prompt string only at
        /// the end. Non-2020 mode adds the configured measure name, and a non-empty unit is
        /// appended in either mode.
        /// </summary>
        private string GetMeasureLabel(Item item, Measure measure)
        {
            var label = GetItemTypeLabel(item, false);
            if (!Config.Is2020Mode)
            {
                var measureName = MeasureConfigMap.GetName(measure.MeasureId);
                if (!string.IsNullOrEmpty(measureName))
                {
                    label = Localization.Format("StopSummary_ItemTypeAndMeasureName", label, measureName);
                }
            }

            var unit = measure.Units;
            if (!string.IsNullOrEmpty(unit))
            {
                label = Localization.Format("StopSummary_ItemTypeAndMeasureUnits", label, unit);
            }

            return Localization.PromptString(label, true);
        }

        /// <summary>
        /// The configuration map is created on first use from the route and then reused.
        /// </summary>
        private MeasureConfigurationMap MeasureConfigMap
        {
            get
            {
                if (_measureConfigMap == null)
                {
                    _measureConfigMap = new MeasureConfigurationMap(Route);
                }
                return _measureConfigMap;
            }
        }

        public bool IsPortraitLayout
        {
            get => isPortraitLayout;
            // Raises both visibility properties as well, since they derive from this value.
            internal set
            {
                isPortraitLayout = value;
                OnPropertyChanged("IsPortraitLayout");
                OnPropertyChanged("SummaryGridVisible");
                OnPropertyChanged("SignaturePadVisible");
            }
        }

        public bool StopIsDone { get; internal set; }

        /// <summary>
        /// 2020 mode labels by purpose. Otherwise it uses the parent job's type, or the unknown
        /// text when the item has no parent job.
        /// </summary>
        private string GetItemTypeLabel(Item item, bool asPrompt = true)
        {
            string label;

            if (Config.Is2020Mode)
            {
                label = PurposeMap.GetName(item.PurposeId);
            }
            else if (item.ParentJob != null)
            {
                label = Localization.GetEnumString(item.ParentJob.JobType);
            }
            else
            {
                label = Localization.GetString("Common_Unknown");
            }

            return (asPrompt) ? Localization.PromptString(label, true) : label;
        }

        /// <summary>
        /// Each unbroken pallet is counted once with expected 1, labelled after the first item seen
        /// on it. Its actual becomes 1 once any of its items has pieces and was serviced on the
        /// pallet. Example: items A (0 pcs) and B (2 pcs, serviced on pallet) on pallet P give
        /// expected 1 and actual 1.
        /// </summary>
        private void UpdatePalletCountMap(Item item)
        {
            var palletInfo = item.PalletInfo;
            if (palletInfo != null)
            {
                var palletId = palletInfo.PalletId;
                if (IsUnbrokenPallet(palletId))
                {
                    StopSummaryTierModel tierModel = null;
                    if (!PalletMap.TryGetValue(palletId, out tierModel))
                    {
                        tierModel = new StopSummaryTierModel
                        {
                            Label = GetItemTypeLabel(item),
                            ExpectedValue = 1
                        };
                        PalletMap.Add(palletId, tierModel);
                    }

                    if (item.ActualPcs > 0 && palletInfo.ServicedOnPallet)
                    {
                        tierModel.ActualValue = 1;
                    }
                }
            }
        }

        private void UpdatePalletSummaryMap()
        {
            // With no unbroken pallets the map stays empty, so ShowPalletSummary clears the grid.
            if (PalletMap.Count > 0)
            {
                // make sure all labels are in PalletSummaryMap
                foreach (var label in ItemSummaryMap.Keys)
                {
                    PalletSummaryMap.Update(label, 0, 0);
                }

                foreach (var tierModel in PalletMap.Values)
                {
                    // Pallets that share a label add up into one row.
                    PalletSummaryMap.Update(tierModel.Label, tierModel.ExpectedValue, tierModel.ActualValue);
                }
            }
        }

        private bool IsUnbrokenPallet(string palletId)
        {
            // Empty ids are excluded, and broken pallets are checked against the serviced trip.
            return !string.IsNullOrEmpty(palletId) && !Route.ServicedTrip.PalletIsBroken(palletId);
        }

        /// <summary>
        /// Returns false when the stop needs no authorised signer. Otherwise it marks the stop to
        /// stay open if items are still pending and returns true.
        /// </summary>
        public bool CheckAuthSigners()
        {
            if (!Stop.AuthSignerRequired)
            {
                return false;
            }

            Stop.HasKeepOpenItems = Stop.HasPendingItems;
            return true;
        }
    }

    /// <summary>
    /// Concrete collection type behind the bound Items property.
    /// </summary>
    class StopSummary : CustomObservableCollection<StopSummaryTierModel>
    {
    }
}
