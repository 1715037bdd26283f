/*
 * A label that takes its text color from the style service and runs a supplied action when tapped.
 * A flag is set while the action runs, so taps that arrive during it return without calling it
 * again.
 */
using Ralbebex.Mobile.Ui.Services;
using GARVEVEX.Foundation.Core.UnityExt;
using System;
using Xamarin.Forms;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class LinkLabel : UnderLineLabel
    {
        private bool isActionBeingPerformed;

        public LinkLabel()
        {
            var styles = Resolver.Resolve<StyleService>();
            TextColor = styles.GetColor("LinkLabel_TextColor");
        }

        public void AddOnTapAction(Action action)
        {
            // A null action adds no gesture recognizer.
            if(action == null)
            {
                return;
            }

            var tapGesture = new TapGestureRecognizer();
            tapGesture.Command = new Command(() => {
                if(isActionBeingPerformed)
                {
                    return;
                }

                isActionBeingPerformed = true;

                action();

                isActionBeingPerformed = false;
            });

            GestureRecognizers.Add(tapGesture);
        }
    }
}
