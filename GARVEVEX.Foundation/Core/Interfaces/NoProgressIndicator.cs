using System;

namespace GARVEVEX.Foundation.Core.Interfaces
{
    /// <summary>
    /// Keeps the busy state and title without showing anything.
    /// </summary>
    public class NoProgressIndicator : IProgressIndicator
    {
        public bool IsBusy { get; private set; }
        public bool IsShowing => IsBusy;
        public string CurrentTitle { get; private set; }

        public bool SetBusy(bool isBusy, string busyTitle = null, bool cancelable = false, Action onCancel = null)
        {
            var changed = IsBusy != isBusy || (isBusy && busyTitle != CurrentTitle);
            IsBusy = isBusy;
            CurrentTitle = isBusy ? busyTitle : null;
            return changed;
        }
    }
}
