using System.IO;
using GARVEVEX.Foundation.Core.UnityExt;
using Ralbebex.Mobile.UiControls.Droid.Interfaces;

namespace Ralbebex.Mobile.UiControls.Droid.Helpers
{
    public static class Utils
    {
        /// <summary>
        /// The app's drawable for an image file name ("icon.png" is the drawable "icon"); 0 when
        /// there is none.
        /// </summary>
        public static int GetImageResourceId(string imageName)
        {
            if (string.IsNullOrEmpty(imageName))
                return 0;
            return Resolver.Resolve<IDrawableDictionary>()?.GetResourceId(Path.GetFileNameWithoutExtension(imageName)) ?? 0;
        }
    }
}
