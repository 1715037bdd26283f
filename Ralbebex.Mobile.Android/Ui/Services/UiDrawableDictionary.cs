/*
 * Looks up a drawable resource ID by name, using reflection over the generated Resource.Drawable
 * class.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Ralbebex.Mobile.UiControls.Droid.Interfaces;
using System;

namespace Ralbebex.Mobile.Android.Ui.Services
{
    public class UiDrawableDictionary : IDrawableDictionary
    {
        static readonly Type LocalDrawableType = typeof(Resource.Drawable);

        public int GetResourceId(string imageName) {
            try {
                // The name must match a field exactly. For an unknown name GetField returns null,
                // the resulting exception is caught, and the method returns 0, which is never a
                // valid resource ID.
                return (int)LocalDrawableType.GetField(imageName).GetValue(null);
            }
            catch (System.Exception) {
                return 0;
            }
        }
    }
}
