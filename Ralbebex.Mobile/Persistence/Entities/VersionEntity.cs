using GARVEVEX.Foundation.Core.Models;
using SQLite;

namespace Ralbebex.Mobile.Persistence.Entities
{
    /// <summary>
    /// App version split into three text parts.
    /// </summary>
    public class VersionEntity : EntityBase
    {
        #region Properties

        /// <summary>
        /// MajorVersion.
        /// </summary>
        public string MajorVersion { get; set; }

        /// <summary>
        /// MinorVersion.
        /// </summary>
        public string MinorVersion { get; set; }

        /// <summary>
        /// BuildVersion.
        /// </summary>
        public string BuildVersion { get; set; }

        #endregion Properties

        /// <summary>
        /// Compare with other version.
        /// </summary>
        /// <param name="version">version.</param>
        /// <returns>return TRUE if versions are same, otherwise return FALSE.</returns>
	    public bool Compare(VersionEntity version)
        {
            // Compares text, not numbers, so "1" and "01" count as different versions.
            return ((version != null) && (string.Equals(this.MajorVersion, version.MajorVersion))
                && (string.Equals(this.MinorVersion, version.MinorVersion))
                && (string.Equals(this.BuildVersion, version.BuildVersion)));
        }

        public override string ToString()
        {
            // For example "2", "5", "13" gives "2.5.13".
            return $"{MajorVersion}.{MinorVersion}.{BuildVersion}";
        }

    }
}
