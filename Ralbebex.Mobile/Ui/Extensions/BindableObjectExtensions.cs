#region using directives

using Xamarin.Forms;

#endregion // using directives

namespace Ralbebex.Mobile.Ui.Extensions
{
    /// <summary>
    /// Extensions to BindableObject.
    /// </summary>
    public static class BindableObjectExtensions
    {
        /// <summary>
        /// General way to get a value from a BindableProperty that avoids
        /// boxing when the calling code just wants the raw value.
        /// </summary>
        /// <typeparam name="T">The type of the property.</typeparam>
        /// <param name="bindableObject">I'd kill for an 'extended' parameter.</param>
        /// <param name="property">Typically like 'this.ThisProperty'.</param>
        /// <returns>The value of the property of the right type.</returns>
        public static T GetValue<T> (this BindableObject bindableObject, BindableProperty property)
        {
            // Casting through object allows any T; a value of another type throws
            // InvalidCastException rather than converting.
            return (T) (object) bindableObject.GetValue(property);
        }
    }
}
