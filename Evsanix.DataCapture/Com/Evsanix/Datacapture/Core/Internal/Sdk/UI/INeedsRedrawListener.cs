/*
 * Binds a Java listener with a single callback that takes one Java int, named as a redraw delay in
 * milliseconds.
 */
using Com.Evsanix.Datacapture.Core.Internal.Sdk.Data;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.UI;
using Com.Evsanix.Datacapture.Core.Source.Serialization;
using Com.Evsanix.Datacapture.Core.UI.Serialization;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.UI
{
    [global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/ui/NeedsRedrawListener", "", "Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.INeedsRedrawListenerInvoker")]
    public interface INeedsRedrawListener : global::Android.Runtime.IJavaObject
    {

        /// <summary>
        /// The (I)V signature means one Java int and no return value, so the argument is limited to
        /// the 32-bit int range.
        /// </summary>
        [global::Android.Runtime.Register("setNeedsRedrawInMillis", "(I)V", "GetSetNeedsRedrawInMillis_IHandler:Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.INeedsRedrawListenerInvoker, ValriDex")]
        void SetNeedsRedrawInMillis(int p0);

    }
}
