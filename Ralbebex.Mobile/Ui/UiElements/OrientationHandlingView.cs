/*
 * Wraps a view and reruns a layout callback whenever a size change comes with a different device
 * orientation than the last one seen.
 */
using System;
using GARVEVEX.Foundation.Core.UnityExt;
using GARVEVEX.Foundation.Core.Enums;
using GARVEVEX.Foundation.Core.Interfaces;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.UiElements
{
    public class OrientationHandlingView<T> where T : View
    {
        public T View { get; private set; }

        private DeviceOrientation lastOrientation;

        public OrientationHandlingView(T view, Action<T, DeviceOrientation> layoutFactory)
        {
            // Starting at Undefined makes the first size change run the callback, unless the
            // platform also reports Undefined.
            lastOrientation = DeviceOrientation.Undefined;
            view.SizeChanged += (s, e) =>
            {
                DeviceOrientation currentOrientation = Resolver.Resolve<IPlatformService>().DeviceOrientation;
                if (currentOrientation != lastOrientation)
                {
                    lastOrientation = currentOrientation;
                    layoutFactory.Invoke(s as T, currentOrientation);
                }
            };

            View = view;
        }
    }
}
