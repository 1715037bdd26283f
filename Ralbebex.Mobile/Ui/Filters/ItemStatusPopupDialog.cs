/*
 * Popup list of status filter options, filled when shown from the provider's statuses. Each entry
 * shows the status label with its item count and is marked when it equals CurrentStatus. Choosing
 * it invokes OnStatusOption with that status. Provider must be set before Show, and OnStatusOption
 * before an entry is chosen.
 */
using System.Collections.Generic;
using GARVEVEX.Foundation.Ui.Dialogs;
using Ralbebex.Mobile.Routing.Model.Enums;

namespace Ralbebex.Mobile.Ui.Filters
{
    public class ItemStatusPopupDialog : PopupListDialog
    {
        public delegate void OnStatusOptionDelegate(RoutingStatus status);

        public RoutingStatus CurrentStatus { get; set; }
        public StatusFilterDataProvider Provider { get; set; }
        public OnStatusOptionDelegate OnStatusOption { get; set; }

        protected ItemFilterLabelBuilder LabelBuilder { get; set; }

        public ItemStatusPopupDialog() : base()
        {
            Title = "ItemFilter_StatusOptionHeader";
            LabelBuilder = new ItemFilterLabelBuilder();
        }

        public override void Show()
        {
            var statusOptions = Provider.GetStatusOptions();
            AddStatusOptions(statusOptions);

            base.Show();
        }

        protected void AddStatusOptions(List<RoutingStatus> statusOptions)
        {
            foreach(var status in statusOptions)
            {
                // ALL_STATUSES is skipped in the loop and added once afterwards at index 0,
                // whether or not the provider lists it.
                if(status != ItemFilter.ALL_STATUSES)
                {
                    AddStatusOption(status);
                }
            }
            AddStatusOption(ItemFilter.ALL_STATUSES, 0);
        }

        protected void AddStatusOption(RoutingStatus status, int index = -1)
        {
            var label = LabelBuilder.GetStatusLabel(status);
            var title = Localization.Format("ItemFilter_OptionFormat", label, Provider.GetStatusOptionCount(status));
            // The lambda captures this call's status parameter, so each entry reports its own
            // status.
            InsertRawOption(index, title, () => OnStatusOption.Invoke(status), status == CurrentStatus);

        }
    }
}
