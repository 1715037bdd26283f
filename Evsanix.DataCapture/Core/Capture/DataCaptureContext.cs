/*
 * Adds the hand-written entry points: an awaitable frame source setter, and static Builder and
 * ForLicenseKey factories that go through the builder and stamp it with the plugin's framework
 * name.
 */
using System;
using System.Threading.Tasks;
using Android.Runtime;
using Evsanix.DataCapture.Core.Source;

namespace Evsanix.DataCapture.Core.Capture
{
    public partial class DataCaptureContext : Java.Lang.Object
    {
        public Task SetFrameSourceAsync(IFrameSource frameSource)
        {
            var tcs = new TaskCompletionSource<bool>();
            // The task finishes only when the Java side runs the whenDone callback.
            SetFrameSourceInternal(frameSource, new Additions.Runnable(() => tcs.SetResult(true)));
            return tcs.Task;
        }

        public static DataCaptureContextBuilder Builder(string licenseKey)
        {
            return BuilderInternal(Additions.ArgumentValidation.RequireNotNull(licenseKey, nameof(licenseKey),
                                                                               nameof(Builder)))
                   .FrameworkName(Additions.PluginInfo.FrameworkName);
        }

        public static DataCaptureContext ForLicenseKey(string licenseKey)
        {
            return Builder(licenseKey).Build();
        }
    }
}
