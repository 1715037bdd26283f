using System;
using Android.Views;

namespace GARVEVEX.Foundation.Ui.Controls.Droid.Helpers
{
    public static class AnimationUtils
    {
        private const long DurationMs = 250;

        /// <summary>
        /// Slides the view sideways by the given pixels (negative: to the left); onEnd runs when
        /// the slide is over.
        /// </summary>
        public static void AnimateViewShow(View view, int translationPx, Action onEnd)
        {
            view.Animate()
                .TranslationX(translationPx)
                .SetDuration(DurationMs)
                .WithEndAction(new Java.Lang.Runnable(() => onEnd?.Invoke()))
                .Start();
        }

        /// <summary>
        /// Fades the view out; onEnd runs when it is gone.
        /// </summary>
        public static void AnimateViewDisapear(View view, Action onEnd)
        {
            view.Animate()
                .Alpha(0)
                .SetDuration(DurationMs)
                .WithEndAction(new Java.Lang.Runnable(() => onEnd?.Invoke()))
                .Start();
        }
    }
}
