using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Util;

using Ralbebex.Mobile.UiControls.Interfaces;

namespace Ralbebex.Mobile.Android.Ui.Services
{
    class AndroidTextMeasurer : ITextMeasurer
    {
        double ITextMeasurer.CalcLabelHeightForText(string text, int width, double fontSize)
        {
            // https://forums.xamarin.com/discussion/86550/realize-ontextchanged-forentry-lost-when-control-derives-from-xamarin

            var textView = new TextView(global::Android.App.Application.Context);
            textView.SetText(text, TextView.BufferType.Normal);
            // Px means fontSize is taken as raw pixels, not scaled by density.
            textView.SetTextSize(ComplexUnitType.Px, (float)fontSize);

            // AtMost lets the text wrap at the given width, and the Unspecified height lets the
            // view grow to fit every line.
            int widthMeasureSpec = View.MeasureSpec.MakeMeasureSpec(width, MeasureSpecMode.AtMost);
            int heightMeasureSpec = View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);

            textView.Measure(widthMeasureSpec, heightMeasureSpec);

            var rounding = 0.4 * fontSize; // the nn.n part will be truncated removed in the returned integer - we add nnn .4 * fontsize as a factor of safety to ensure that last line is not clipped

            // For example, a fontSize of 20 adds 8 px to the measured height.
            return (textView.MeasuredHeight + rounding);
        }
    }
}
