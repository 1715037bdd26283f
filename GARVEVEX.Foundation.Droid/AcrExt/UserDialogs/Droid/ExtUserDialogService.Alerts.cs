/*
 * Builds alert dialogs on AlertDialog.Builder, each with one positive button that calls the
 * config's OnConfirm. The builder is set up on the calling thread, and showing is handed to
 * Utils.RequestMainThread, which drops the call if the activity is finishing, destroyed or cannot
 * be resolved. AlertWithDismissal also returns a callback that closes the dialog it opened, even
 * when that callback runs before the dialog appears.
 */
using System;
using Android.App;
using Android.Content;
using Android.Widget;
using GARVEVEX.Foundation.Ui.ThirdParty.Extensions;
using ScrollView = Android.Widget.ScrollView;

namespace GARVEVEX.Foundation.AcrExt.UserDialogs.Droid
{
    public partial class ExtUserDialogService : ExtAbstractUserDialogService
    {
        #region Dialogs

        public override void Alert(ExtAlertConfig config)
        {
            var dlg = new AlertDialog.Builder(Utils.GetActivityContext())
                .SetCancelable(config.Cancelable)
                .SetPositiveButton(config.OkText, (o, e) => config.OnConfirm())
                .SetTitle(config.Title);
            // A HyperlinkConfig with IsHyperlink true replaces the plain message with a scrollable
            // text view holding clickable link spans; a null config or a false flag falls back to
            // SetMessage.
            if (config.HyperlinkConfig?.IsHyperlink == true)
            {
                var scroll = new ScrollView(Utils.GetActivityContext())
                {
                    VerticalScrollBarEnabled = true,
                };
                var inner = new LinearLayout(Utils.GetActivityContext())
                {
                    Orientation = Orientation.Vertical,
                    VerticalScrollBarEnabled = true
                };
                var textView = new TextView(Utils.GetActivityContext());
                textView.SetPadding(10,10,10,10);
                inner.AddView(textView);
                scroll.AddView(inner);
                dlg.SetView(scroll);
                
                textView.TextFormatted = Utils.ComposeSpannableString(config.HyperlinkConfig);
                // Uses the Xamarin.Forms Medium named size for a Label as the text size.
                textView.TextSize = (float)Xamarin.Forms.Device.GetNamedSize(Xamarin.Forms.NamedSize.Medium, typeof(Xamarin.Forms.Label));
                // LinkMovementMethod makes the ClickableSpans respond to taps; without it the
                // links are drawn but do nothing.
                textView.MovementMethod = new Android.Text.Method.LinkMovementMethod();
            }
            else
            {
                dlg.SetMessage(config.Message);
            }

            Utils.RequestMainThread(() => dlg.ShowExt());
        }

        public override System.Action AlertWithDismissal(ExtAlertConfig config)
        {
            var dialog = new AlertDialog.Builder(Utils.GetActivityContext())
                .SetCancelable(config.Cancelable)
                .SetMessage(config.Message)
                .SetPositiveButton(config.OkText, (o, e) => config.OnConfirm())
                .SetTitle(config.Title);

            // Both locals are shared by the show lambda and the returned dismiss lambda; the weak
            // reference does not keep the dialog alive.
            WeakReference dialogRef = null;
            var dismissWasCalled = false;
            Utils.RequestMainThread(() =>
            {
                // If the dismiss callback already ran on the main thread before this posted show,
                // the dialog is never created.
                if (dismissWasCalled)
                    return;

                var alert = dialog.CreateExt();
                dialogRef = new WeakReference(alert);
                alert.Show();
            });

            // The returned action marks dismissal and closes the dialog only if it is still
            // reachable and showing.
            return () => Utils.RequestMainThread(() =>
            {
                dismissWasCalled = true;
                var current = dialogRef?.Target as AlertDialog;
                if (current?.IsShowing != true)
                    return;

                if (current is AlertDialog alert && alert?.IsShowing == true)
                    alert.Dismiss();
            });            
        }

        public override void AlertWithLink(ExtAlertConfig config)
        {
            var scroll = new ScrollView(Utils.GetActivityContext()){
                VerticalScrollBarEnabled = true
            };
            var inner = new LinearLayout(Utils.GetActivityContext()){
                Orientation = Android.Widget.Orientation.Vertical,
                VerticalScrollBarEnabled = true
            };
            var textView = new TextView(Utils.GetActivityContext());
            // AutoLinkMask All makes Android detect web URLs, email addresses, phone numbers and
            // map addresses in the plain message and turn them into links.
            textView.AutoLinkMask = Android.Text.Util.MatchOptions.All;
            textView.Text = config.Message;
            textView.SetPadding(10,10,10,10);
            inner.AddView(textView);
            scroll.AddView(inner);

            var dlg = new AlertDialog.Builder(Utils.GetActivityContext())
                .SetView(scroll)
                .SetCancelable(false)
                .SetPositiveButton(config.OkText, (o, e) => config.OnConfirm())
                .SetTitle(config.Title);

            Utils.RequestMainThread(() => dlg.ShowExt());
        }
        #endregion
    }
}
