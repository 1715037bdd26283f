/*
 * Lists the sibling parts of a split item and decides which operations each part offers. LoadData
 * rolls up the parts and builds one PartialItemViewData per sibling. Each row takes quantity,
 * status and pallet label from the part, and its allowed operations come from
 * PartialItemStateTable. That table classifies a part by its pallet, then looks up the result in a
 * pending or complete table by the part's status. Service, restore and adjust also require the
 * stop to be in ARRIVE, and select also requires AllowSelect. The On handlers do not act directly;
 * they queue a DelayedItemOp for the processor and close the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Unity;
using Ralbebex.Mobile.Core;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Ui.Enums;
using Ralbebex.Mobile.Ui.Models;
using GARVEVEX.Foundation.Core.Extensions;
using Ralbebex.Mobile.Ui.Views;
using GARVEVEX.Foundation.Core.UnityExt.SimpleEventBroker;
using Ralbebex.Mobile.Ui.Interfaces;

namespace Ralbebex.Mobile.Ui.ViewModels
{
	public class SplitItemViewModel : MlxViewModel
    {
        #region Dependencies
        [Dependency]
        public IRoute Route { get; set; }
        #endregion Dependencies

        #region partial item lookup table
        /// <summary>
        /// The table must be built up by the container for Route, Config and Logger, and Init must
        /// run before any Can query; AllowSelect is set separately.
        /// </summary>
        public class PartialItemStateTable
        {
            public class StateActionTable
            {
                /// <summary>
                /// Rows and columns are indexed by the enums' integer values cast directly, so
                /// states must map to 0 to 2 and operations to 0 to 3, or an
                /// IndexOutOfRangeException is thrown. Entries that are never set stay false.
                /// </summary>
                protected bool[,] stateActionTable = new bool[3, 4];

                public void SetEntry(PartialItemState state, ItemOperation op, bool enabled)
                {
                    stateActionTable[(int)state, (int)op] = enabled;
                }

                public bool GetEntry(PartialItemState state, ItemOperation op)
                {
                    return stateActionTable[(int)state, (int)op];
                }
            }

            /// <summary>
            /// Init sets these flags, and restore and adjust-after-service are fixed to false, so
            /// every table entry that copies them is false.
            /// </summary>
            protected bool bAllowService;
            protected bool bAllowRestore;
            protected bool bAllowAdjAfterSvc;

            /// <summary>
            /// pending applies to parts whose status IsPending, and complete applies to COMPLETE or
            /// WorkComplete; Lookup returns false for any other status.
            /// </summary>
            protected StateActionTable pending = new StateActionTable();
            protected StateActionTable complete = new StateActionTable();

            #region dependencies
            [Dependency]
            public IRoute Route { get; set; }
            [Dependency]
            public IConfiguration Config { get; set; }
            [Dependency]
            public GARVEVEX.Foundation.Core.Interfaces.ILoggerService Logger { get; set; }
            #endregion dependencies

            public bool AllowSelect { get; set; }

            public void Init()
            {
                // The stop status is read once here, so a later change to ARRIVE is not seen until
                // Init runs again.
                bAllowService = Route.SelectedStop.Status == RoutingStatus.ARRIVE;
                bAllowRestore = false;
                bAllowAdjAfterSvc = false;

                // The tables are filled after the flags because the Restore and Adjust entries
                // copy the flag values at this moment.
                InitPendingTable();
                InitCompleteTable();
            }

            public bool CanAdjust(Item pi)
            {
                return bAllowService && Lookup(pi, ItemOperation.Adjust);
            }

            public bool CanRestore(Item pi)
            {
                return bAllowService && Lookup(pi, ItemOperation.Restore);
            }

            public bool CanSelect(Item pi)
            {
                return AllowSelect && Lookup(pi, ItemOperation.Select);
            }

            public bool CanService(Item pi)
            {
                return bAllowService && Lookup(pi, ItemOperation.Service);
            }

            /// <summary>
            /// Example: a loose part with a pending status asked for Service reads pending[Loose,
            /// Service], which is true, so CanService returns true while the stop is in ARRIVE. Any
            /// exception while classifying the part is logged and answered with false.
            /// </summary>
            protected bool Lookup(Item pi, ItemOperation operation)
            {
                try
                {
                    PartialItemState state = GetState(pi);

                    if (pi.Status == RoutingStatus.COMPLETE || pi.Status == RoutingStatus.WorkComplete)
                        return complete.GetEntry(state, operation);
                    else if (pi.Status.IsPending())
                        return pending.GetEntry(state, operation);
                }
                catch (Exception e)
                {
                    Logger.Error("PartialItemStateTable lookup exception: {0}", e.Message);
                }

                return false;
            }

            /// <summary>
            /// A part with no PalletId, or on a broken pallet, counts as Loose; an intact pallet
            /// gives serviced or unserviced according to IsServiced.
            /// </summary>
            public PartialItemState GetState(Item pi)
            {
                if (pi.PalletId != null)
                {
                    Pallet p = Route.ServicedTrip.GetPallet(pi.PalletId);

                    if (!p.IsBroken)
                    {
                        if (p.IsServiced)
                            return PartialItemState.OnServicedPallet;
                        else
                            return PartialItemState.OnUnservicePallet;
                    }
                }

                return PartialItemState.Loose;
            }

            /// <summary>
            /// For pending parts, only loose ones can be serviced, parts on a serviced pallet
            /// cannot be selected, and adjust is allowed in every state.
            /// </summary>
            private void InitPendingTable()
            {
                pending.SetEntry(PartialItemState.OnUnservicePallet, ItemOperation.Service, false);
                pending.SetEntry(PartialItemState.OnServicedPallet,  ItemOperation.Service, false);
                pending.SetEntry(PartialItemState.Loose,             ItemOperation.Service, true);

                pending.SetEntry(PartialItemState.OnUnservicePallet, ItemOperation.Restore, false);
                pending.SetEntry(PartialItemState.OnServicedPallet,  ItemOperation.Restore, false);
                pending.SetEntry(PartialItemState.Loose,             ItemOperation.Restore, bAllowRestore);

                pending.SetEntry(PartialItemState.OnUnservicePallet, ItemOperation.Adjust,  true);
                pending.SetEntry(PartialItemState.OnServicedPallet,  ItemOperation.Adjust,  true);
                pending.SetEntry(PartialItemState.Loose,             ItemOperation.Adjust,  true);

                pending.SetEntry(PartialItemState.OnUnservicePallet, ItemOperation.Select,  true);
                pending.SetEntry(PartialItemState.OnServicedPallet,  ItemOperation.Select,  false);
                pending.SetEntry(PartialItemState.Loose,             ItemOperation.Select,  true);
            }

            /// <summary>
            /// Completed parts can never be serviced again and can always be selected; with the
            /// flags from Init, adjust remains allowed only on an unserviced pallet.
            /// </summary>
            private void InitCompleteTable()
            {
                complete.SetEntry(PartialItemState.OnUnservicePallet, ItemOperation.Service, false);
                complete.SetEntry(PartialItemState.OnServicedPallet,  ItemOperation.Service, false);
                complete.SetEntry(PartialItemState.Loose,             ItemOperation.Service, false);

                complete.SetEntry(PartialItemState.OnUnservicePallet, ItemOperation.Restore, false);
                complete.SetEntry(PartialItemState.OnServicedPallet,  ItemOperation.Restore, false);
                complete.SetEntry(PartialItemState.Loose,             ItemOperation.Restore, bAllowRestore);

                complete.SetEntry(PartialItemState.OnUnservicePallet, ItemOperation.Adjust,  true);
                complete.SetEntry(PartialItemState.OnServicedPallet,  ItemOperation.Adjust,  bAllowAdjAfterSvc);
                complete.SetEntry(PartialItemState.Loose,             ItemOperation.Adjust,  bAllowAdjAfterSvc);

                complete.SetEntry(PartialItemState.OnUnservicePallet, ItemOperation.Select,  true);
                complete.SetEntry(PartialItemState.OnServicedPallet,  ItemOperation.Select,  true);
                complete.SetEntry(PartialItemState.Loose,             ItemOperation.Select,  true);
            }
        }
        #endregion partial item lookup table


        public string Prompt => Localization.GetString("SplitItemPage_Prompt");

        public List<PartialItemViewData> PartialItemViewDatas { get; set; }

        public Item Item { get; set; }
        public ItemTierModel RollupModel { get; private set; }

        public void LoadData()
        {
            PartialItemViewDatas = new List<PartialItemViewData>();

            // An Item set before LoadData wins; otherwise the route's selected item is used.
            Item = Item ?? Route.SelectedItem;

            if (Item != null && Item.IsPartialItem)
            {
                Trip trip = Route.ServicedTrip;
                // A null rollup ends loading, leaving PartialItemViewDatas empty and RollupModel
                // unchanged.
                SplitItem split = SplitItem.RollupPartialItems(Item, true);

                if (split == null)
                    return;

                RollupModel = ItemTierModelFactory.Create(split, Container, Config);

                // AllowSelect must already be set on this view model, because its value is copied
                // into the table here.
                var stateTable = Container.BuildUp(new PartialItemStateTable());
                stateTable.Init();
                stateTable.AllowSelect = AllowSelect;

                foreach (Item partItem in Item.PartialItemInfo.Siblings)
                {
                    // When GetPallet gives null, the row still appears with PalletIsBroken false
                    // and a null pallet label, and each state-table lookup for that part ends in
                    // its catch and answers false.
                    Pallet p = trip.GetPallet(partItem.PalletId);

                    var viewData = new PartialItemViewData()
                    {
                        PartialItem = partItem,
                        PalletId = partItem.PalletId,
                        PalletIsBroken = p != null && p.IsBroken,
                        QtyLabel = Localization.Format("Common_AcceptedVsTotalQty", partItem.ActualPcs, partItem.Pcs),
                        StatusText = Localization.GetEnumString<RoutingStatus>(partItem.Status),
                        Status = partItem.Status
                    };

                    viewData.CanAdjust = stateTable.CanAdjust(partItem);
                    viewData.CanRestore = stateTable.CanRestore(partItem);
                    viewData.CanSelect = stateTable.CanSelect(partItem);
                    viewData.CanService = stateTable.CanService(partItem);

                    // The label depends only on PalletId, so a part on a broken pallet still shows
                    // the pallet key even though the table treats it as loose.
                    if (partItem.PalletId != null)
                        viewData.PalletLabel = p?.PalletKey;
                    else
                        viewData.PalletLabel = Localization.GetString("SplitItemPage_LooseItemLabel");

                    PartialItemViewDatas.Add(viewData);
                }
            }
            else
            {
                Logger.Error("SplitItemViewModel -- item '{0}' is not a partial item", Item?.ItemKey);
            }
        }

        public void OnAdjust(PartialItemViewData piViewData)
        {
            PostDelayedItemOp(ItemOperation.Adjust, piViewData);
        }

        public void OnRestore(PartialItemViewData piViewData)
        {
            PostDelayedItemOp(ItemOperation.Restore, piViewData);
        }

        public void OnSelect(PartialItemViewData piViewData)
        {
            PostDelayedItemOp(ItemOperation.Select, piViewData);
        }

        public void OnService(PartialItemViewData piViewData)
        {
            PostDelayedItemOp(ItemOperation.Service, piViewData);
        }

        /// <summary>
        /// Set by the caller; without it, the On handlers do nothing and the page stays open.
        /// </summary>
        public IDelayedItemOpProcessor DelayedItemOpProcessor { get; set; }

        public bool AllowSelect { get; set; }

        /// <summary>
        /// The operation is handed to the processor as a DelayedItemOp, and the page is then popped
        /// on the main thread.
        /// </summary>
        protected void PostDelayedItemOp(ItemOperation operation, PartialItemViewData piViewData)
        {
            if (DelayedItemOpProcessor != null)
            {
                DelayedItemOpProcessor.PostDelayedItemOp(new Interfaces.DelayedItemOp()
                {
                    Operation = operation,
                    Item = piViewData.PartialItem
                });
                Navigation.PopAsyncOnMainThread();
            }
        }
    }
}
