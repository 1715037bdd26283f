using System;

namespace Ralbebex.Mobile.Core.Exceptions
{
    /// <summary>
    /// Exception that indicates that a file could not be loaded. This should be thrown, specifically, when a config file could not be loaded/does not exist/there was some error with serialization, etc.
    /// </summary>
    public class FileLoadException : Exception
    {
        /// <summary>
        /// A comma seperated list of the filenames that couldn't be loaded
        /// </summary>
        public String FileNames { get; set; }

        /// <summary>
        /// FileNames is left null unless the thrower sets it.
        /// </summary>
        public FileLoadException()
        {
        }
    }
}
