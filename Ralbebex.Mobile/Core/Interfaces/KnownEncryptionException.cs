using System;

namespace Ralbebex.Mobile.Core.Interfaces
{
    /// <summary>
    /// Holds an exception which is known to have come from the encryption library.
    /// </summary>
    public class KnownEncryptionException : Exception
    {
        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public KnownEncryptionException(string message) : base(message) { }
    }
}
