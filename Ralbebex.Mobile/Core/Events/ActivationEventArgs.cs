/*
 * Event data carrying one flag, IsActivation, which the constructor sets and which stays settable
 * afterwards.
 */
using System;

namespace Ralbebex.Mobile.Core.Events
{
    public class ActivationEventArgs : EventArgs
    {
        public bool IsActivation { get; set; }

        public ActivationEventArgs(bool isActivation)
        {
            IsActivation = isActivation;
        }
    }
}
