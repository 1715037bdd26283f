/*
 * Cell renderer that adds nothing to the base view-cell renderer, so view cells render exactly as
 * the base class draws them.
 */
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using Android.Widget;
using Android.Views;
using Context = Android.Content.Context;
using Ralbebex.Mobile.Ui.Core.Extensions;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace Ralbebex.Mobile.Android.Ui.Renderers
{
    public class ListRoutingCellRender : ViewCellRenderer
    {
        public ListRoutingCellRender()
        {

        }
    }
}
