namespace Ralbebex.Mobile.UiControls.Droid.Helpers
{
    public static class GestureActionTypes
    {
        /// <summary>
        /// The action type of a swipe entry that stands for "no swipe buttons": the buttons listed
        /// after it are not shown.
        /// </summary>
        public const int DISABLE_SWIPE = -1;
    }
}
