using System;
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Ui.Core.Interfaces;
using Xamarin.Forms;

namespace GARVEVEX.Foundation.Ui.Core.Services
{
    /// <summary>
    /// Tells a page's tracker (its view model) when the page is on top, starting and stopping its
    /// timers, and logs each appearance with what AddLogInfo adds (the last 50 kept).
    /// </summary>
    public class CurrentPageService : ICurrentPageService
    {
        private const int MaxLogEntries = 50;
        private readonly List<string> activityLog = new List<string>();

        public void IsAppearing(Page page)
        {
            var tracker = (page as ICurrentPageTrackerOwner)?.CurrentPageTracker;
            if (tracker != null)
            {
                tracker.IsCurrentPage = true;
                tracker.StartTimers();
            }
            Log("Appearing", page);
        }

        public void IsDisappearing(Page page)
        {
            var tracker = (page as ICurrentPageTrackerOwner)?.CurrentPageTracker;
            if (tracker != null)
            {
                tracker.IsCurrentPage = false;
                tracker.StopTimers();
            }
            Log("Disappearing", page);
        }

        public List<string> GetActivityLog()
        {
            lock (activityLog)
                return activityLog.ToList();
        }

        protected virtual void AddLogInfo(LogInfoList logInfoList)
        {
        }

        private void Log(string what, Page page)
        {
            var info = new LogInfoList();
            AddLogInfo(info);
            var entry = $"{DateTime.Now:HH:mm:ss} {what} {page?.GetType().Name}{info}";
            lock (activityLog)
            {
                activityLog.Add(entry);
                if (activityLog.Count > MaxLogEntries)
                    activityLog.RemoveAt(0);
            }
        }
    }

    /// <summary>Name/value pairs for a log line, written " name=value" each.</summary>
    public class LogInfoList
    {
        private readonly List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();

        public void AddInfo(string name, string value)
        {
            items.Add(new KeyValuePair<string, string>(name, value));
        }

        public override string ToString() => string.Concat(items.Select(i => $" {i.Key}={i.Value}"));
    }
}
