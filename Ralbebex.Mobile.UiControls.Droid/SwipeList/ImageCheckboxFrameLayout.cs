using Android.Content;
using Android.Views;
using Android.Widget;

namespace Ralbebex.Mobile.UiControls.Droid.SwipeList
{
    /// <summary>
    /// The row's left column: a checkbox image with the row's icon text over it; IsClicked is
    /// whether it is checked.
    /// </summary>
    public class ImageCheckboxFrameLayout : FrameLayout
    {
        private readonly ImageView image;
        private readonly TextView text;

        public ImageCheckboxFrameLayout(Context context) : base(context)
        {
            image = new ImageView(context);
            text = new TextView(context) { Gravity = GravityFlags.Center };
            AddView(image);
            AddView(text);
        }

        public bool IsClicked { get; set; }

        public void SetImageResource(int resId) => image.SetImageResource(resId);

        public void SetText(string value) => text.Text = value;

        public void SetTextVisibility(ViewStates visibility) => text.Visibility = visibility;
    }
}
