/*
 * Lets the user pick a PartialCredit reason for the item held by the parent
 * PartialCreditViewModel. Reasons load once; that first load also copies any existing reason note
 * from the item. AcceptReason writes the count, reason id and note into the item's PartialCredit,
 * creating it if needed. It then leaves both the reason page and PartialCreditPage.
 */
using Ralbebex.Mobile.Core.Messages;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.Routing.Model.Models.Payments;
using Ralbebex.Mobile.Ui.ViewModels.Payments;
using System.Collections.Generic;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Ui.Views.Payments;
using System.Threading.Tasks;
using GARVEVEX.Foundation.Core.Utils;
using GARVEVEX.Foundation.Ui.Core.Utils;

namespace Ralbebex.Mobile.Ui.ViewModels
{
    public class PartialCreditReasonViewModel : ReasonSelectViewModel
    {
        private List<SyncResponseReason> _reasons;

        public PartialCreditViewModel PartialCreditViewModel { get; set; }

        public PartialCreditReasonViewModel(PartialCreditViewModel partialCreditViewModel)
        {
            PartialCreditViewModel = partialCreditViewModel;
        }

        /// <summary>
        /// The first read also fills ReasonNote, so the note is seeded only once and only after
        /// Reasons is read.
        /// </summary>
        public override List<SyncResponseReason> Reasons
        {
            get
            {
                if (_reasons == null)
                {
                    var reasonUtil = new ReasonUtil(Config);
                    _reasons = reasonUtil.GetReasons(ReasonCategory.PartialCredit);

                    InitializeNote();
                }

                return _reasons;
            }
        }

        /// <summary>
        /// Without a parent view model or an existing credit, ReasonNote is left unchanged.
        /// </summary>
        private void InitializeNote()
        {
            // get the PartialCredit related to this Stop
            if (PartialCreditViewModel != null)
            {
                ItemPartialCredit itemPartialCredit = PartialCreditViewModel.ItemTierModel.Item.PartialCredit;

                if(itemPartialCredit != null)
                {
                    // set the Note
                    ReasonNote = itemPartialCredit.ReasonNote;
                }
            }
        }

        /// <summary>
        /// Unlike InitializeNote, this needs a non-null PartialCreditViewModel. It returns true
        /// right away, while navigation is still queued on the main thread.
        /// </summary>
        public override async Task<bool> AcceptReason(SyncResponseReason reason, SyncResponseDisposition disp)
        {
            var item = PartialCreditViewModel.ItemTierModel.Item;
            if (item.PartialCredit == null)
                item.PartialCredit = new ItemPartialCredit();
                
            item.PartialCredit.Count = PartialCreditViewModel.CreditCount;
            item.PartialCredit.ReasonId = reason.ReasonId;
            item.PartialCredit.ReasonNote = ReasonNote;
            
            GoBackToItemPage();

            return await TaskUtil.CompletedTaskReturnTrue;
        }

        /// <summary>
        /// PartialCreditPage is removed from the stack before the pop, so the pop does not land on
        /// it.
        /// </summary>
        protected void GoBackToItemPage()
        {
		    ThreadUtil.BeginInvokeOnMainThread(async () =>
		    {
                Navigation.RemovePage<PartialCreditPage>();

                await Navigation.PopAsync();
		    });
        }
    }
}
