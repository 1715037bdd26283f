/*
 * Shows the action sheet as a non-cancelable alert dialog listing the option texts, and runs the
 * tapped option's action. The dialog is shown through Utils.RequestMainThread.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using GARVEVEX.Foundation.Ui.ThirdParty.Extensions;

namespace GARVEVEX.Foundation.AcrExt.UserDialogs.Droid
{
    public partial class ExtUserDialogService : ExtAbstractUserDialogService
    {
        public override void ActionSheet(ExtActionSheetConfig config)
        {
            var dlg = new AlertDialog.Builder(Utils.GetActivityContext())
                .SetCancelable(false)
                .SetTitle(config.Title);
            var arrItems = config.Options.Select(x => x.Text).ToArray();

            // args.Which is the tapped row index, which lines up with Options because arrItems was
            // built from it in the same order.
            dlg.SetItems(arrItems, (s,args) => 
            {
                config.Options[args.Which].Action.Invoke();
            });

            Utils.RequestMainThread(() => {
                dlg.ShowExt();
            });
        }
    }
}
