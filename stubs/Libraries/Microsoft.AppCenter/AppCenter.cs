// Stand-in for Microsoft.AppCenter (Analytics, Crashes): the usage-reporting service is not rebuilt; events go to the trace output.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
            Trace.WriteLine($"AppCenter: started {string.Join(", ", services.Select(s => s.Name))}");
        }

        public static void SetUserId(string userId)
        {
            Trace.WriteLine($"AppCenter: user {userId}");
        }
    }

    public enum Flags
    {
        Normal,
        Critical
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null, Flags flags = Flags.Normal)
        {
            Trace.WriteLine($"AppCenter: event {name} ({flags}) {string.Join("; ", (properties ?? new Dictionary<string, string>()).Select(p => p.Key + ":" + p.Value))}");
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public enum UserConfirmation
    {
        DontSend,
        Send,
        AlwaysSend
    }

    public class Crashes
    {
        public static void NotifyUserConfirmation(UserConfirmation confirmation)
        {
        }
    }
}
