/*
 * Small helpers for the Xamarin.Forms UI. They cover collection conversion, lenient boolean
 * parsing, color to hex text, and a scroll that blocks callers off the main thread until it has
 * run. The rest are fluent setters that return the same view for chaining.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using GARVEVEX.Foundation.Ui.Core.Utils;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Extensions
{
    public static class Extensions
    {
        #region Collections

        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> col)
        {
            return new ObservableCollection<T>(col);
        }

        #endregion

        #region String

        public static bool BoolParser(this string value)
        {
            // Accepts true, t, 1, yes and y after trimming and lower-casing, for example " YES "
            // gives true. Null and every other text give false, and the catch maps any exception
            // to false.
            try
            {
                if (value == null)
                    return false;
                value = value.Trim();
                value = value.ToLower();
                if (value == "true") return true;
                if (value == "t") return true;
                if (value == "1") return true;
                if (value == "yes") return true;
                if (value == "y") return true;
                return false;
            }
            catch { return false; }

        }

        #endregion

        #region Color

        /// <summary>
        /// Formats Xamarin color as a hex string
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static string ToHex(this Color color)
        {
            // Channels are 0 to 1 doubles, scaled to 0 to 255 and truncated; for example 0.5 gives
            // 127, written 7F. The result puts alpha first, as #AARRGGBB.
            var r = (int)(color.R * 255);
            var g = (int)(color.G * 255);
            var b = (int)(color.B * 255);
            var a = (int)(color.A * 255);
            return $"#{a:X2}{r:X2}{g:X2}{b:X2}";
        }

        #endregion

        #region ListView

        /// <summary>
        /// Scroll to the specific item in an on UI thread sync context
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="item">The item.</param>
        /// <param name="position">The ScrollToPosition.</param>
        /// <param name="animated">If set to <c>true</c> animated.</param>
        public static void ScrollToOnUISync(this ListView list, object item, ScrollToPosition position, bool animated = false)
        {
            // The event is set only after ScrollTo has run on the main thread.
            ManualResetEventSlim ev = new ManualResetEventSlim();
            Device.BeginInvokeOnMainThread(() =>
            {
                list.ScrollTo(item, position, animated);
                ev.Set();
            });

            // Waiting on the main thread would block the queue the posted action needs, so
            // main-thread callers return at once and the scroll runs later; other threads block
            // until it finishes.
            if (!ThreadUtil.IsOnMainThread)
                ev.Wait();
        }
        #endregion

        #region Views

        public static T WithLayoutOptions<T>(this T view, LayoutOptions horizontal, LayoutOptions vertical) where T : View
        {
            view.HorizontalOptions = horizontal;
            view.VerticalOptions = vertical;
            return view;
        }

        public static T WithMargin<T>(this T view, Thickness margin) where T : View
        {
            view.Margin = margin;
            return view;
        }

        public static Label WithTextAlign(this Label label, TextAlignment intXAlign)
        {
            label.HorizontalTextAlignment = intXAlign;
            return label;
        }

        #endregion
    }
}
