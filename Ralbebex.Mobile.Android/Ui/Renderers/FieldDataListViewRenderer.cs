/*
 * Android list renderer for FieldDataListView. On SDK levels above 19 it enables nested scrolling.
 * It also gives the shared element a ScrollToRowDelegate, which moves the native list by setting
 * its selection.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Ralbebex.Mobile.Ui.UiElements;
using Ralbebex.Mobile.Android.Ui.Renderers;

[assembly: ExportRendererAttribute(typeof(FieldDataListView), typeof(FieldDataListViewRenderer))]
namespace Ralbebex.Mobile.Android.Ui.Renderers
{
    public class FieldDataListViewRenderer : ListViewRenderer
    {
        public FieldDataListViewRenderer(Context context) : base(context)
        {
        }
        
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.ListView> e)
        {
            base.OnElementChanged(e);
            if (Control != null)
            {
                if ((int)Build.VERSION.SdkInt > 19)
                    Control.NestedScrollingEnabled = true;
				var fieldDataListView = Element as FieldDataListView;
				if (fieldDataListView != null)
				{
					// The delegate captures this renderer's Control and is replaced each time
					// OnElementChanged runs with a control present.
					fieldDataListView.ScrollToRowDelegate = delegate(int itemIndex) {
						// The native position is the item index plus 2; for example, index 0
						// selects position 2 and index 5 selects position 7.
						Control.SetSelection(itemIndex + 2);
					};
				}
			}
        }
    }
}
