/*
 * Maps an image name to an integer Android resource identifier.
 */
namespace Ralbebex.Mobile.UiControls.Droid.Interfaces
{
    public interface IDrawableDictionary
    {
        int GetResourceId(string imageName);
    }
}
