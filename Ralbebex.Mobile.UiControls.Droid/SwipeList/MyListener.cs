/*
 * Clears the swipe state of a SwipeListView when the user lifts a finger over a part of the native
 * ListView that holds no row. The list itself keeps handling every other touch.
 */
using Android.Views;
using Android.Widget;
using Ralbebex.Mobile.UiControls.CSharpControls;
using Java.Lang;
using System;

namespace Ralbebex.Mobile.UiControls.Droid.SwipeList
{
    internal class MyListener : Java.Lang.Object, View.IOnTouchListener
    {
        /// <summary>
        /// Holds the element weakly so this listener does not keep it alive; if it has been
        /// collected, TryGetTarget yields null and the reset is skipped.
        /// </summary>
        private WeakReference<SwipeListView> xamarinElement = new WeakReference<SwipeListView>(null);

        public MyListener(SwipeListView element)
        {
            xamarinElement.SetTarget(element);
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            if (e.Action == MotionEventActions.Up)
            {
                var listView = v as ListView;
                if (listView != null)
                {
                    // PointToRowId returns long.MinValue (Android's invalid row id) when no row
                    // lies under the point. Only then are the items reset and the Up event
                    // consumed; otherwise false lets the ListView process it normally.
                    if (long.MinValue == listView.PointToRowId((int)e.GetX(), (int)e.GetY()))
                    {
                        SwipeListView element;
                        xamarinElement.TryGetTarget(out element);
                        element?.ResetItems();
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
