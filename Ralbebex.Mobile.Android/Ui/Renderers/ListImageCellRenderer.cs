/*
 * Restyles the native views of image cells. It takes the layout built by the base renderer and
 * adjusts padding, background, image size and label text from app color resources. On a native
 * list view it also installs a one-pixel separator drawable as the divider. It depends on the base
 * layout having the image at child 0 and a linear layout holding the label at child 1, and the
 * casts fail if that changes.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AView = Android.Views.View;

namespace Ralbebex.Mobile.Android.Ui.Renderers
{
    public class ListImageCellRenderer : ImageCellRenderer
    {
        protected override AView GetCellCore(Cell item, AView convertView, ViewGroup parent, Context context)
        {
            var app = Application.Current;
            var cellWrapper = (LinearLayout)base.GetCellCore(item, convertView, parent, context);

            cellWrapper.SetPadding(20, 10, 0, 10);
            cellWrapper.DividerPadding = 50;
            cellWrapper.SetBackgroundColor(app.GetResourceColor("CellBackgroundColor").ToAndroid());


            ShapeDrawable separator = new ShapeDrawable();
            separator.SetIntrinsicHeight(1);
            separator.Paint.Set(new Paint { Color = app.GetResourceColor("CellOutlineColor").ToAndroid() });
            if (parent is global::Android.Widget.ListView)
            {
                var listView = (global::Android.Widget.ListView)parent;
                listView.Divider = separator;
                // The drawable is one pixel tall, but the divider height of 10 sets the gap the
                // list actually draws.
                listView.DividerHeight = 10;
            }

            var profileImage = (ImageView)cellWrapper.GetChildAt(0);
            profileImage.SetScaleType(ImageView.ScaleType.FitCenter);
            profileImage.LayoutParameters.Width = 60;
            profileImage.LayoutParameters.Height = 60;

            var innerView = (LinearLayout)cellWrapper.GetChildAt(1);
            innerView.SetGravity(GravityFlags.CenterVertical);
            var label = (TextView)innerView.GetChildAt(0);
            label.TextSize = Font.SystemFontOfSize(NamedSize.Large).ToScaledPixel() * 1.25f;

            label.Gravity = GravityFlags.CenterVertical;
            label.SetTextColor(app.GetResourceColor("TextColor").ToAndroid());

            return cellWrapper;
        }
    }
}
