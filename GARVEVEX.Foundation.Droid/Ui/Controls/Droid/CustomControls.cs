namespace GARVEVEX.Foundation.Ui.Controls.Droid
{
    public static class CustomControls
    {
        /// <summary>
        /// Called by the app before Xamarin.Forms starts, so this assembly is loaded with its
        /// controls; they need no set-up.
        /// </summary>
        public static void Init()
        {
        }
    }
}
