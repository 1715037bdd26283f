/*
 * Binds the Java context-status view interface, the display side that takes a ContextStatus and a
 * list of NativeError warnings, the same two kinds of data IContextStatusPresenter takes.
 */
using System.Collections.Generic;
using Android.Runtime;
using Evsanix.DataCapture.Core.Common;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.Common;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.UI
{
    [Register("com/evsanix/datacapture/core/internal/sdk/ui/ContextStatusView", "", "Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusViewInvoker")]
    public interface IContextStatusView : IJavaObject
    {
        [Register("displayContextStatus", "(Lcom/evsanix/datacapture/core/common/ContextStatus;)V", "GetDisplayContextStatus_Lcom_evsanix_datacapture_core_common_ContextStatus_Handler:Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusViewInvoker, ValriDex")]
        void DisplayContextStatus(ContextStatus p0);

        /// <summary>
        /// By its signature the Java method expects an ArrayList, though the binding exposes the
        /// parameter as IList&lt;NativeError&gt;.
        /// </summary>
        [Register("displayWarnings", "(Ljava/util/ArrayList;)V", "GetDisplayWarnings_Ljava_util_ArrayList_Handler:Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusViewInvoker, ValriDex")]
        void DisplayWarnings([global::Java.Interop.JavaTypeParameters(new string[] { "com.evsanix.datacapture.core.internal.sdk.common.NativeError" })] IList<NativeError> p0);
    }
}
