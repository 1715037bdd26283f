/*
 * Exposes a static Init method whose empty body does nothing when called.
 */
namespace Ralbebex.Mobile.UiControls.Droid
{
    public static class CustomControls
    {
        public static void Init()
        {
        }
    }
}
