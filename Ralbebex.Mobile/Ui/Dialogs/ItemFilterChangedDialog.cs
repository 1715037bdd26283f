/*
 * Alert telling the user that the item filter moved to a new purpose or category. It is shown only
 * when purpose guiding by sequence is enabled; otherwise the OK callback runs at once. Its text is
 * an optional completion note for the old purpose or the pallet, followed by a note naming the new
 * purpose. Callers set the three id properties before Show.
 */
using Ralbebex.Mobile.Core.Interfaces;
using Ralbebex.Mobile.Core.Util;
using Ralbebex.Mobile.Routing.Model.Interfaces;
using Ralbebex.Mobile.Ui.Filters;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Ui.Dialogs;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Dialogs
{
    public class ItemFilterChangedDialog : AlertDialog
    {

        #region Properties

        public string OldPurposeId { get; set; }
        public string NewPurposeId { get; set; }
        public string PalletId { get; set; }

        protected ItemFilterLabelBuilder builder = new ItemFilterLabelBuilder();
        /// <summary>
        /// Read once per instance, so the wording mode is fixed from construction.
        /// </summary>
        protected bool byCategory = Resolver.Resolve<IConfiguration>().PurposeFilterByCategory;

        #endregion

        public override void Show()
        {
            var config = Resolver.Resolve<IConfiguration>();
            if (config.PurposeGuideBySeq == Mobile.Core.Enums.PurposeGuideBySeq.Enabled)
            {
                // A PalletId takes over: the pallet's completion is reported instead of the old
                // purpose's.
                if (string.IsNullOrEmpty(PalletId))
                    RawMessage = BuildPurposeCompleteMsg();
                else
                    RawMessage = BuildPalletCompleteMsg();
                // The space is added only after a non-empty note; for example, an old purpose of
                // ALL_PURPOSES yields just the updated note, with no leading space.
                if (RawMessage.Length > 0)
                    RawMessage += " ";
                RawMessage += BuildPurposeUpdatedMsg();
                // Only base.Show is posted to the main thread; the text is built on the calling
                // thread beforehand.
                Device.BeginInvokeOnMainThread(() =>
                {
                    base.Show();
                });
            }
            else
                OnOk?.Invoke();
        }

        protected string BuildPurposeCompleteMsg()
        {
            if (OldPurposeId == ItemFilter.ALL_PURPOSES)
                return "";
            return BuildPurposeMessage("ItemFilterChanged_CategoryComplete", "ItemFilterChanged_PurposeComplete", OldPurposeId);
        }

        protected string BuildPurposeUpdatedMsg()
        {
            return BuildPurposeMessage("ItemFilterChanged_CategoryUpdated", "ItemFilterChanged_PurposeUpdated", NewPurposeId);
        }

        protected string BuildPurposeMessage(string catFmt, string purposeFmt, string purposeId)
        {
            var fmt = byCategory ? catFmt : purposeFmt;
            return Localization.Format(fmt, builder.GetPurposeLabel(purposeId));
        }

        protected string BuildPalletCompleteMsg()
        {
            return Localization.Format("ItemFilterChanged_PalletComplete", builder.GetPalletLabel(PalletId));
        }
    }
}
