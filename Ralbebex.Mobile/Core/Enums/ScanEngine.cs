/*
 * Lists scan engines: Native is 0, the default value, and Evsanix is 1.
 */
namespace Ralbebex.Mobile.Core.Enums
{
    public enum ScanEngine
    {
        Native,
        Evsanix
    }
}
