/*
 * Process-wide slot for the holder of the row swiped most recently, shared by every swipe
 * listener. It is typed as a Java Object, so callers cast it to SwipeViewHolder.
 */
using Java.Lang;

namespace Ralbebex.Mobile.UiControls.Droid.SwipeList
{
    public static class SwipeViewHolderPrevious
    {
        public static Object Holder;
    }
}
