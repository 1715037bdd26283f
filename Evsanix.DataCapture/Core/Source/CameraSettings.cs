/*
 * Adds the public property-bag API on top of the JNI binding: values are checked, converted
 * between managed and Java forms by AndroidTypeConversion, and passed to SetPropertyInternal or
 * read back from GetPropertyInternal.
 */
namespace Evsanix.DataCapture.Core.Source
{
    using Evsanix.DataCapture.Core.Additions;
    using Evsanix.DataCapture.Core.Additions.Internal;

    public sealed partial class CameraSettings
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        public void SetProperty(string name, object value)
        {
            ArgumentValidation.RequireNotNull(name, nameof(name));
            ArgumentValidation.RequireNotNull(value, nameof(value));

            // Converts the managed value into a Java object before it crosses JNI.
            var nativeValue = AndroidTypeConversion.ConvertToNative(value);
            SetPropertyInternal(name, nativeValue);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        public object GetProperty(string name)
        {
            ArgumentValidation.RequireNotNull(name, nameof(name));

            // Returns the raw Java object without conversion, or null when Java returns null.
            return GetPropertyInternal(name);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        public T GetProperty<T>(string name)
        {
            var nativeValue = GetPropertyInternal(name);
            // A null from Java counts as a missing property and raises ArgumentException, whereas
            // TryGetProperty returns false in that case.
            if (nativeValue == null)
            {
                throw new System.ArgumentException($"Property {name} not found.", nameof(name));
            }

            return AndroidTypeConversion.ConvertFromNative<T>(nativeValue);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
        public bool TryGetProperty<T>(string name, out T result)
        {
            // result stays default(T) when the property is missing.
            result = default;
            var nativeValue = GetPropertyInternal(name);
            if (nativeValue == null)
            {
                return false;
            }

            return AndroidTypeConversion.TryConvertFromNative(nativeValue, out result);
        }
    }
}
