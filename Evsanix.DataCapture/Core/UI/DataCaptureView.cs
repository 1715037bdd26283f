/*
 * Takes a property value as a managed int or float, wraps it in the matching Java Integer or
 * Float, and passes it to the Java setProperty through SetPropertyInternal.
 */
using System;
using Android.Content;
using Java.Lang;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Capture;
using Evsanix.DataCapture.Core.Common.Geometry;
using Evsanix.DataCapture.Core.UI;
using Evsanix.DataCapture.Core.UI.Control;
using Evsanix.DataCapture.Core.UI.Overlay;

namespace Evsanix.DataCapture.Core.UI
{
    public partial class DataCaptureView
    {
        public void SetProperty(string name, object value)
        {
            // Both checks run before any JNI call, so a blank name or a null value never reaches
            // Java.
            ArgumentValidation.RequireNotNullOrWhiteSpace(name, nameof(name));
            ArgumentValidation.RequireNotNull(value, nameof(value));

            if (value is int intValue)
            {
                SetPropertyInternal(name, new Integer(Convert.ToInt32(intValue)));
            }
            else if (value is float floatValue)
            {
                SetPropertyInternal(name, new Float(Convert.ToSingle(floatValue)));
            }
            else
            {
                // Only exact int and float types match. 2.5f is sent as a Float, while 2.5 (a
                // double) or 2L throws here.
                throw new ArgumentException("Incorrect value type", nameof(value));
            }
        }
    }
}
