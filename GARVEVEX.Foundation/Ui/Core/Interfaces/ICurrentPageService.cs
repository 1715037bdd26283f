using System.Collections.Generic;
using Xamarin.Forms;

namespace GARVEVEX.Foundation.Ui.Core.Interfaces
{
    /// <summary>Told by each page when it appears and disappears; keeps the activity log.</summary>
    public interface ICurrentPageService
    {
        void IsAppearing(Page page);
        void IsDisappearing(Page page);
        List<string> GetActivityLog();
    }

    /// <summary>The part of a page (its view model) that follows whether the page is on top.</summary>
    public interface ICurrentPageTracker
    {
        bool IsCurrentPage { get; set; }
        void StartTimers();
        void StopTimers();
    }

    public interface ICurrentPageTrackerOwner
    {
        ICurrentPageTracker CurrentPageTracker { get; }
    }
}
