/*
 * An ImageView that reports "CheckBox" as its accessibility content description and carries a
 * settable IsClicked flag, which nothing in this class changes.
 */
using Android.Content;
using Android.Widget;

namespace Ralbebex.Mobile.UiControls.Droid.Renderers
{
    public class DisabledCheckBoxRenderer : ImageView
    {
        public DisabledCheckBoxRenderer(Context context) :
            base(context)
        {
            ContentDescription = "CheckBox";
        }

        public bool IsClicked { get; set; }
    }
}
