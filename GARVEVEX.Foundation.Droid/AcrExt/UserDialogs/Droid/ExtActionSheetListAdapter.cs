/*
 * Lists action sheet options in an Android list. The base adapter supplies each row view, and the
 * row's built-in text view is then given the option's text, has its compound drawables cleared,
 * and gets a 10dp drawable padding.
 */
using System.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

namespace GARVEVEX.Foundation.AcrExt.UserDialogs.Droid
{
    public class ExtActionSheetListAdapter : ArrayAdapter<ExtActionSheetOption>
    {
        private readonly ExtActionSheetConfig config;

        public ExtActionSheetListAdapter(Context context, int resource, int textViewResourceId, ExtActionSheetConfig config)
            : base(context, resource, textViewResourceId, config.Options)
        {
            this.config = config;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = base.GetView(position, convertView, parent);
            var textView = view.FindViewById<TextView>(Android.Resource.Id.Text1);
            var item = config.Options.ElementAt(position);
            textView.Text = item.Text;
            textView.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);

            // Converts 10dp to pixels, rounding by adding 0.5 before the int cast; at density 2.0
            // this gives 20.5, which truncates to 20.
            var dip = (int)(10f * parent.Context.Resources.DisplayMetrics.Density + 0.5f);
            textView.CompoundDrawablePadding = dip;
            return view;
        }
    }
}
