/*
 * Binds a Java subscription interface, generic in T only on the Java side, so .NET code can hold
 * one and end it by calling the Java dispose() method.
 */
using System;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Data
{
    [Android.Runtime.Register("com/evsanix/datacapture/core/internal/sdk/data/Subscription", "", "Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.ISubscriptionInvoker")]
    [JavaTypeParameters(new string[] { "T" })]
    public interface ISubscription : Android.Runtime.IJavaObject, IDisposable
    {
        [Android.Runtime.Register("dispose", "()V", "GetDisposeHandler:Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.ISubscriptionInvoker, ValriDex")]
        new void Dispose();
    }
}
