using System;
using Android.Runtime;
using Java.Interop;
using Evsanix.DataCapture.Barcode.Capture;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Common;
using Evsanix.DataCapture.Core.UI;
using Evsanix.DataCapture.Core.UI.Style;
using Evsanix.DataCapture.Core.UI.Viewfinder;

namespace Evsanix.DataCapture.Barcode.UI.Overlay
{
  public partial class BarcodeCaptureOverlay
  {
    /// <summary>
    /// Creates an overlay for the given mode with no camera view attached; the view argument is
    /// passed to the native side as a null handle.
    /// </summary>
    public static BarcodeCaptureOverlay Create(BarcodeCapture barcodeCapture)
    {
      return Create(barcodeCapture, null);
    }

    /// <summary>
    /// Create a <see cref="BarcodeCaptureOverlay" /> instance from the given JSON data string.
    /// </summary>
    /// <exception cref="ArgumentException">
    /// when the given JSON is not a valid JSON string.
    /// </exception>
    public static BarcodeCaptureOverlay FromJson(BarcodeCapture mode, string jsonData)
    {
      // Any failure from the native parse, including Java exceptions surfaced through the bridge,
      // is rethrown as ArgumentException so callers handle one documented type.
      try
      {
        return FromJsonInternal(mode, jsonData);
      }
      catch (Exception e)
      {
        throw new ArgumentException(e.Message, e);
      }
    }

    /// <summary>
    /// Update this instance with data from the given JSON data string.
    /// </summary>
    /// <exception cref="ArgumentException">
    /// when the given JSON is not a valid JSON string.
    /// </exception>
    public void UpdateFromJson(string jsonData)
    {
      // Same wrapping as FromJson: every exception becomes ArgumentException with the original
      // kept as the inner exception.
      try
      {
        UpdateFromJsonInternal(jsonData);
      }
      catch (Exception e)
      {
        throw new ArgumentException(e.Message, e);
      }
    }

    /// <summary>
    /// Retrieve the <see cref="object" /> for the given <paramref name="name" />.
    /// This method is part of a temporory API solution and might be subject to
    /// change with the next major release.
    /// </summary>
    public object GetProperty(string name)
    {
      ArgumentValidation
        .RequireNotNullOrWhiteSpace(name, nameof(name), nameof(GetProperty));

      // The native getter returns boxed Java numbers; they are unwrapped to C# int or float so
      // callers never see Java.Lang types for numeric values.
      var property = GetPropertyInternal(name);
      if (property is Java.Lang.Integer intValue)
      {
        return intValue.IntValue();
      }
      if (property is Java.Lang.Float floatValue)
      {
        return floatValue.FloatValue();
      }

      // Anything other than Integer or Float, including null, is returned unchanged.
      return property;
    }

    /// <summary>
    /// Adjust the given property.
    /// This method is part of a temporory API solution and might be subject to
    /// change with the next major release.
    /// Adjusting a value that is currently not supported and not used is a No-Op.
    /// </summary>
    public void SetProperty(string name, object value)
    {
      ArgumentValidation.RequireNotNullOrWhiteSpace(name, nameof(name),
        nameof(SetProperty));
      ArgumentValidation.RequireNotNull(value, nameof(value), nameof(SetProperty));

      // Only exact int and float values are accepted; a double such as 1.5 or a long falls through
      // to the ArgumentException below.
      if (value is int intValue)
      {
        SetPropertyInternal(name, new Java.Lang.Integer(Convert.ToInt32(intValue)));
      }
      else if (value is float floatValue)
      {
        SetPropertyInternal(name, new Java.Lang.Float(Convert.ToSingle(floatValue)));
      }
      else
      {
        throw new ArgumentException("Incorrect value type", nameof(value));
      }
    }
  }
}
