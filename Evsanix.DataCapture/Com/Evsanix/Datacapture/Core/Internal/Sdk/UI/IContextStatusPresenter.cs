/*
 * Binds the Java context-status presenter interface, whose implementations hold a view through the
 * View property and take status and warning updates. The two callbacks take the same kinds of
 * data, a ContextStatus and a list of NativeError, as the display methods of IContextStatusView,
 * the type View holds.
 */
using System.Collections.Generic;
using Android.Runtime;
using Evsanix.DataCapture.Core.Common;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.UI
{
    [Register("com/evsanix/datacapture/core/internal/sdk/ui/ContextStatusPresenter", "", "Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusPresenterInvoker")]
    public interface IContextStatusPresenter : IJavaObject
    {
        /// <summary>
        /// View maps to the Java getView/setView pair, so reading or assigning it calls into the
        /// Java object rather than touching a .NET field.
        /// </summary>
        IContextStatusView View { [Register("getView", "()Lcom/evsanix/datacapture/core/internal/sdk/ui/ContextStatusView;", "GetGetViewHandler:Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusPresenterInvoker, ValriDex")] get; [Register("setView", "(Lcom/evsanix/datacapture/core/internal/sdk/ui/ContextStatusView;)V", "GetSetView_Lcom_evsanix_datacapture_core_internal_sdk_ui_ContextStatusView_Handler:Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusPresenterInvoker, ValriDex")] set; }

        [Register("onStatusChanged", "(Lcom/evsanix/datacapture/core/common/ContextStatus;)V", "GetOnStatusChanged_Lcom_evsanix_datacapture_core_common_ContextStatus_Handler:Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusPresenterInvoker, ValriDex")]
        void OnStatusChanged(ContextStatus p0);

        /// <summary>
        /// The JNI signature takes a java.util.ArrayList, while .NET callers see the parameter as
        /// an IList&lt;NativeError&gt;.
        /// </summary>
        [Register("onWarningsChanged", "(Ljava/util/ArrayList;)V", "GetOnWarningsChanged_Ljava_util_ArrayList_Handler:Com.Evsanix.Datacapture.Core.Internal.Sdk.UI.IContextStatusPresenterInvoker, ValriDex")]
        void OnWarningsChanged([global::Java.Interop.JavaTypeParameters(new string[] { "com.evsanix.datacapture.core.internal.sdk.common.NativeError" })] IList<Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.NativeError> p0);
    }
}
