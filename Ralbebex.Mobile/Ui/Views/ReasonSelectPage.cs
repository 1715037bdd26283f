/*
 * Presents a single-choice list of reasons taken from the view model. The list is built lazily and
 * cached, and is initialized each time the page appears. When a reason is accepted, it is
 * remembered. If that reason needs a disposition, a disposition selection page is launched with
 * this page. Otherwise AcceptLastReason runs at once with no disposition. Acceptance runs the view
 * model's AcceptReason off the main thread with a busy indicator. If it allows submission and
 * AutoSubmit is set, OnSubmit is invoked.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Ui.ViewModels;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Views
{
    public class ReasonSelectPage : SelectListPageBase
    {
        public new ReasonSelectViewModel ViewModel => (ReasonSelectViewModel)XViewModel;

        public Action OnSubmit { get; set; }

        SyncResponseReason LastReason { get; set; }
        public bool AutoSubmit { get; set; } = true;


        public ReasonSelectPage(ReasonSelectViewModel viewModel) : base(viewModel)
        {
        }



        protected override void OnAppearing()
        {
            base.OnAppearing();
            InitializeList();
        }

        /// <summary>
        /// Cached list of wrapped reasons. It is built on the first read and reused until
        /// RebuildList clears it.
        /// </summary>
        List<SelectListItem> _selectListItems;
        public override List<SelectListItem> SelectListItems
        {
            get { return _selectListItems ?? (_selectListItems = BuildList()); }
        }

        protected List<SelectListItem> BuildList()
        {
            List<SyncResponseReason> reasons = ViewModel.Reasons;
            List<SelectListItem> items = new List<SelectListItem>();
            reasons.ForEach(reason => { items.Add(new ReasonSelectListitem(reason)); });
            // When there is exactly one reason, it is preselected so the user can accept it
            // without choosing. An empty reason list gives an empty list.
            if (items.Count == 1)
            {
                items[0].IsSelected = true;
            }

            return items;
        }

        /// <summary>
        /// Setting the cache to null makes the next read of SelectListItems build a fresh list from
        /// the current ViewModel.Reasons.
        /// </summary>
        protected List<SelectListItem> RebuildList()
        {
            _selectListItems = null;
            BuildList();
            RefreshListItems();
            return SelectListItems;
        }

        public override int MaxSelectionCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Only the first selected reason item is used, and the method returns after handling it.
        /// The alert is shown only when nothing is selected or no selection is a reason item.
        /// </summary>
        protected override void AcceptSelections()
        {
            List<SelectListItem> items = GetSelections();
            if (items.Count > 0)
            {
                foreach (SelectListItem item in items)
                {
                    if (item is ReasonSelectListitem reasonSelection)
                    {
                        LastReason = reasonSelection.Reason;
                        if (DispositionRequired(reasonSelection.Reason))
                        {
                            // Control passes to the disposition page, given this page.
                            // AcceptLastReason is not called here.
                            var p = DispositionSelectPage.Resolve(Container, this);
                            Navigation.LaunchPageOnMainThread(p);
                            return;
                        }
                        else
                        {
                            AcceptLastReason(null);
                        }
                        return;
                    }
                }
            }

            // Nothing was selected, notify the user.
            Alert("ReasonPage_NothingSelectedMessage");
        }

        /// <summary>
        /// The reason used is LastReason, set in AcceptSelections. If AcceptReason throws, the
        /// error is logged and the busy state is cleared, and nothing is submitted or popped.
        /// </summary>
        public void AcceptLastReason(SyncResponseDisposition disp)
        {
            ViewModel.SetBusy(true);
            Task.Run(async () =>
            {
                bool allowSubmit;
                try
                {
                    allowSubmit = await ViewModel.AcceptReason(LastReason, disp);
                }
                catch (Exception ex)
                {
                    Logger.Warning("Accepting reason failed: " + ex);
                    Device.BeginInvokeOnMainThread(() => ViewModel.SetBusy(false));
                    return;
                }
                Device.BeginInvokeOnMainThread(() =>
                {
                    ViewModel.SetBusy(false);
                    // OnSubmit runs only when AcceptReason allowed it and AutoSubmit is true. When
                    // it was refused after a disposition was chosen, the top page is popped
                    // instead.
                    if (allowSubmit)
                    {
                        if (AutoSubmit)
                        {
                            OnSubmit?.Invoke();
                        }
                    }
                    else if (disp != null)
                    {
                        Navigation.PopAsyncOnMainThread();
                    }
                });
            });
        }

        /// <summary>
        /// A disposition is needed only when both the view model and the reason enable dispositions
        /// and configured disposition data exists. If no data exists, a warning is logged and false
        /// is returned, so the reason is accepted without one.
        /// </summary>
        protected bool DispositionRequired(SyncResponseReason reason)
        {
            if (ViewModel.DispositionEnabled && reason.DispositionEnabled)
            {
                if (Config.Dispositions.HasData)
                {
                    return true;
                }
                else
                {
                    Logger.Warning("Reason " + reason.ReasonId + " requires a disposition code but none are defined");
                }
            }
            return false;
        }

        protected override PageButtonBar BuildButtonBar()
        {
            var b = base.BuildButtonBar();
            b.AddButton("ReasonPage_AddNote", "FD_Add.png", ViewModel.AddNote);
            return b;
        }
    }

    /// <summary>
    /// List item wrapping a single reason. Its label reads Reason.Label, so it must be constructed
    /// with a non-null reason.
    /// </summary>
    public class ReasonSelectListitem : SelectListItem
    {
        public SyncResponseReason Reason;

        public override string Icon => "Question.png";
        public override string Label => Reason.Label;

        public ReasonSelectListitem(SyncResponseReason reason) : base()
        {
            Reason = reason;
        }
    }
}
