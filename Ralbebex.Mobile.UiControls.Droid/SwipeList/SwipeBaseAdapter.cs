using System;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Ralbebex.Mobile.UiControls.Droid.SwipeList
{
    /// <summary>
    /// The swipe list's adapter: rows and their count come from the renderer; a deleted row is
    /// reported back through notifyDelete.
    /// </summary>
    internal class SwipeBaseAdapter : BaseAdapter
    {
        private readonly Func<int, View, ViewGroup, View> getView;
        private readonly Func<int> count;
        private readonly Action<string, int> notifyDelete;
        private readonly Activity activity;

        public SwipeBaseAdapter(Func<int, View, ViewGroup, View> getView, Func<int> count, Action<string, int> notifyDelete, Activity activity)
        {
            this.getView = getView;
            this.count = count;
            this.notifyDelete = notifyDelete;
            this.activity = activity;
        }

        public override int Count => count();

        public override Java.Lang.Object GetItem(int position) => null;

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent) => getView(position, convertView, parent);

        public void DeleteItem(string id, int position) => notifyDelete(id, position);
    }
}
