/*
 * Helpers for the dialog code. They resolve the current activity from Resolver, run actions on the
 * Android main thread, and turn HyperlinkInfo into text with clickable link ranges.
 */
using System.Threading;
using Android.App;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Models;
using System;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Content;

namespace GARVEVEX.Foundation.Ui.ThirdParty.Extensions
{
    public static class Utils
    {
        public static void RequestMainThread(Action action)
        {
            try
            {
                // A failure to resolve or cast the activity drops the action silently, and so does
                // a finishing or destroyed activity.
                var activity = (Activity)GetActivityContext();
                if (activity.IsFinishing || activity.IsDestroyed) {
                    return;
                }
            }
            catch
            {
                return;
            }

            // On the main thread the action runs at once and its exceptions propagate; from any
            // other thread it is posted, and MaskException swallows any exception.
            if (Application.SynchronizationContext == SynchronizationContext.Current)
            {
                action();
            }
            else
            {
                Application.SynchronizationContext.Post(x => MaskException(action), null);
            }
        }

        public static void MaskException(Action action)
        {
            try
            {
                action();
            }
            catch
            {
            }
        }

        public static Context GetActivityContext()
        {
            return Resolver.Resolve<Activity>();
        }

        private class CustomClickableSpan2: ClickableSpan
        {
            public Action<View> Click;
            public override void OnClick(View widget)
            {
                try
                {
                    Click?.Invoke(widget);
                }
                catch
                {
                }
            }

            /// <summary>
            /// A tapped span opens the URI through Xamarin.Forms, and OnClick swallows any
            /// exception from the open.
            /// </summary>
            public void SetUriOnClick(Uri uri)
            {
                Click += e => Xamarin.Forms.Device.OpenUri(uri);
            }
        }

        public static SpannableString ComposeSpannableString(HyperlinkInfo info)
        {
            var ss = new SpannableString(info.Context);

            if (info.IsHyperlink)
            {
                // BeginIndex is inclusive and EndIndex exclusive within info.Context, so 0 and 5
                // cover the first five characters. ExclusiveExclusive keeps the span from growing
                // when text is inserted at its edges.
                foreach (var it in info.UriList)
                {
                    var cs = new CustomClickableSpan2();
                    cs.SetUriOnClick(new Uri(it.UriString));
                    ss.SetSpan(
                        cs,
                        it.BeginIndex,
                        it.EndIndex,
                        SpanTypes.ExclusiveExclusive
                    );
                }
            }

            return ss;
        }
    }
}
