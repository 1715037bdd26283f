using System;

namespace GARVEVEX.Foundation.Core.Interfaces
{
    public interface IProgressIndicator
    {
        bool IsBusy { get; }
        bool IsShowing { get; }
        string CurrentTitle { get; }

        /// <summary>
        /// Shows or hides the busy overlay; true when the overlay changed.
        /// </summary>
        bool SetBusy(bool isBusy, string busyTitle = null, bool cancelable = false, Action onCancel = null);
    }
}
