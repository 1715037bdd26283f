using System;
using Com.Evsanix.Datacapture.Core.Internal.Sdk.Time;
using Evsanix.DataCapture.Core.Additions;
using Evsanix.DataCapture.Core.Additions.Internal;

namespace Evsanix.DataCapture.Barcode.Capture
{
    public sealed partial class BarcodeCaptureSettings
    {
        /// <summary>
        /// Native getProperty returns an Integer holding this value when no property has the name,
        /// so the getters below treat it as "not found" rather than as a real value.
        /// </summary>
        static readonly int PropertyNotFound = -1;
        
        /// <summary>
        /// The time while a code won't be recognized again after it was recognized. By setting this to -1,
        /// codes are only recognized once.
        /// </summary>
        public TimeSpan CodeDuplicateFilter
        {
            // The native side stores the filter as a float number of seconds; a negative value
            // such as -1 survives the round trip, so "recognize only once" is preserved.
            get => TimeSpan.FromSeconds(CodeDuplicateFilterInternal.AsSeconds());
            // The cast to float drops precision below roughly microseconds for short spans and
            // more for long ones, e.g. 1.5 s stays 1.5 s exactly.
            set => CodeDuplicateFilterInternal = TimeInterval.Seconds((float) value.TotalSeconds);
        }
        
        /// <summary>
        /// Creates a new BarcodeCaptureSettings object.
        /// </summary>
        public static BarcodeCaptureSettings Create()
        {
            return new BarcodeCaptureSettings();
        }
        
        /// <summary>
        /// Initialize a new BarcodeCaptureSettings object from a JSON string.
        /// </summary>
        /// <param name="jsonData">The JSON string representing barcode capture settings.</param>
        public static BarcodeCaptureSettings FromJson(string jsonData)
        {
            // Native parse failures arrive as Java exceptions; rethrowing them as
            // ArgumentException keeps callers in .NET exception types while the Java exception
            // stays reachable as InnerException.
            try
            {
                return FromJsonInternal(jsonData);
            }
            catch (Java.Lang.Exception e)
            {
                throw new ArgumentException(e.Message, e);
            }
        }
        
        /// <summary>
        /// Updates barcode capture settings from the JSON object.
        /// </summary>
        /// <param name="jsonData">The JSON string representation of the barcode capture settings.</param>
        public void UpdateFromJson(string jsonData)
        {
            // Same translation as FromJson, so a malformed update surfaces as ArgumentException;
            // how much of the settings is already changed when the native call fails is decided
            // natively.
            try
            {
                UpdateFromJsonInternal(jsonData);
            }
            catch (Java.Lang.Exception e)
            {
                throw new ArgumentException(e.Message, e);
            }
        }
        
        /// <summary>
        /// Sets fine grained settings that are not part of the common API.
        /// </summary>
        /// <param name="name">The name of the property that should be set for the barcode capture settings.</param>
        /// <param name="value">The value of the property that should be set.</param>
        public void SetProperty(string name, object value)
        {
            // Both checks run before conversion so a null never reaches the native setter, where
            // it would be passed as a null reference.
            ArgumentValidation.RequireNotNull(name, nameof(name));
            ArgumentValidation.RequireNotNull(value, nameof(value));

            // The managed value must become a Java object before crossing JNI; the accepted types
            // are those AndroidTypeConversion supports.
            var nativeValue = AndroidTypeConversion.ConvertToNative(value);
            SetPropertyInternal(name, nativeValue);
        }

        /// <summary>
        /// Returns the value of the setting with the given name, or <c>null</c> if the setting doesn't exist.
        /// </summary>
        /// <param name="name">The name of the property that is to be returned.</param>
        /// <returns>The native Java object or <c>null</c> if the setting doesn't exist.</returns>
        public object GetProperty(string name)
        {
            ArgumentValidation.RequireNotNull(name, nameof(name));
            
            var result = GetPropertyInternal(name);
            // A missing property is reported as null, but a genuine Integer property whose value
            // is -1 is indistinguishable and is also returned as null.
            if (result is Java.Lang.Integer && ((Java.Lang.Number) result).IntValue() == PropertyNotFound) return null;

            // The raw Java object is returned unconverted, so callers see Java.Lang types rather
            // than .NET primitives.
            return result;
        }

        /// <summary>
        /// Returns the value of the setting with the given name as `T`, throwing an exception if the setting is not found.
        /// </summary>
        /// <param name="name">The name of the property that is to be returned.</param>
        /// <typeparam name="T">The expected type of the property.</typeparam>
        /// <returns>The typed property value.</returns>
        /// <exception cref="ArgumentException">Thrown when the property is not found.</exception>
        public T GetProperty<T>(string name)
        {
            // Unlike the untyped overload, the name is not checked for null here, so a null name
            // is passed straight to the native getter.
            var result = GetPropertyInternal(name);
            // A null result and the -1 sentinel are both treated as missing; an Integer property
            // that truly holds -1 therefore throws too.
            if (result == null || result is Java.Lang.Integer && ((Java.Lang.Number) result).IntValue() == PropertyNotFound)
                throw new ArgumentException("Property " + name + " not found.", nameof(name));
            return AndroidTypeConversion.ConvertFromNative<T>(result);
        }

        /// <summary>
        /// Returns the value of the setting with the given name as `T` and returns true.
        /// If the property is not found it sets `result` to the default value and returns false.
        /// </summary>
        /// <param name="name">The name of the property that is to be returned.</param>
        /// <param name="result">The output typed value.</param>
        /// <typeparam name="T">The expected type of the property.</typeparam>
        /// <returns>True when the property exists, false otherwise.</returns>
        public bool TryGetProperty<T>(string name, out T result)
        {
            // result must be assigned before any return because it is an out parameter; on every
            // false path the caller gets default(T).
            result = default;
            var nativeResult = GetPropertyInternal(name);
            if (nativeResult == null || nativeResult is Java.Lang.Integer && ((Java.Lang.Number) nativeResult).IntValue() == PropertyNotFound)
                return false;

            // Returns false also when the property exists but cannot be converted to T, so false
            // alone does not mean the name is unknown.
            return AndroidTypeConversion.TryConvertFromNative<T>(nativeResult, out result);
        }
    }
}
