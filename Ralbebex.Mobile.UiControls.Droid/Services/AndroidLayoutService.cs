/*
 * Android implementation of ILayoutService in which GetBottomSpacing always returns zero, so no
 * bottom spacing is added.
 */
using Ralbebex.Mobile.UiControls.Interfaces;

namespace Ralbebex.Mobile.UiControls.Droid.Services
{
    public class AndroidLayoutService : ILayoutService
    {
        public double GetBottomSpacing()
        {
            return 0;
        }
    }
}
