/*
 * Holds the scanning license name as a static readonly field, which callers read at run time
 * rather than copying it in as they would a const.
 */
namespace Ralbebex.Mobile.Core.Enums
{
    public class LicenseType
    {
        public static readonly string SCANNING = "Scanning";
    }
}
