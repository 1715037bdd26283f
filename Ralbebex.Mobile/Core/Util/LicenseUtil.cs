namespace Ralbebex.Mobile.Core.Util
{
    using System.Linq;
    using Ralbebex.Mobile.Core.Enums;
    using Ralbebex.Mobile.Core.Messages;

    /// <summary>
    /// Reads the keys of the licences the server sent at sync; without a key nothing is unlocked.
    /// </summary>
    public static class LicenseUtil
    {
        /// <summary>
        /// The key of the scanning licence, or null when the server sent none.
        /// </summary>
        public static string GetEvsanixLicenseKey(SyncResponseLicences licenses)
        {
            return licenses?.License?.FirstOrDefault(l => l.Type == LicenseType.SCANNING)?.Key;
        }
    }
}
