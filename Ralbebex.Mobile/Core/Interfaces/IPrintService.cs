using System.IO;

namespace Ralbebex.Mobile.Core.Interfaces
{
    /// <summary>
    /// Printing handed to an external print app by file path.
    /// </summary>
    public interface IPrintService
    {

        /// <summary>
        /// Prints the by mobi print.
        /// </summary>
        /// <returns><c>true</c>, if by mobi print was printed, <c>false</c> otherwise.</returns>
        /// <param name="filePath">File path.</param>
        bool PrintByMobiPrint(string filePath);
        /// <summary>
        /// Check this before printing to tell a missing app from one not yet set up.
        /// </summary>
        PrintServiceStatus GetStatus();

    }





    /// <summary>
    /// Numeric values are fixed, so renumbering changes stored or compared values.
    /// </summary>
    public enum PrintServiceStatus
    {
        IsReady = 0,
        Ready = IsReady,
        Available = IsReady,
        NotInstalled = 1,
        PrintAppIsNotInstalled = NotInstalled,
        NotConfigured = 2,
        // Values that only callers name.
        NotSetCompanyCode = 3,
    }
}
