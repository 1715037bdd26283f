/*
 * Adapts a Plugin.Media file to the app's IMediaFile interface, passing its path and stream
 * straight through. Disposing it releases the wrapped file together with a handle the wrapper
 * owns.
 */
using Ralbebex.Mobile.UiControls.Interfaces;
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using Plugin.Media.Abstractions;

namespace Ralbebex.Mobile.UiControls.Utilities
{
    /// <summary>
    /// Wrapper around a media file of Plugin.Media.
    /// </summary>
    public class MediaFile : IMediaFile, IDisposable
    {
        readonly Plugin.Media.Abstractions.MediaFile file;

        private bool disposed;
        private SafeHandle handle = new SafeFileHandle(IntPtr.Zero, true);

        public MediaFile(Plugin.Media.Abstractions.MediaFile file) => this.file = file;

        /// <inheritdoc/>
        public string Path => file.Path;

        /// <inheritdoc/>
        public Stream GetStream() => file.GetStream();

        /// <inheritdoc/>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Cleanup runs once, and later calls return at once. Only the disposing path releases the
        /// handle and the wrapped file, so a call with false just marks the object disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // Free any other managed objects here.
                handle.Dispose();
                file.Dispose();
            }

            disposed = true;
        }
    }
}
