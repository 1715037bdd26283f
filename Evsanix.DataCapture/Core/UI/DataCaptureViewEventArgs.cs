/*
 * Event data for a size change of the capture view: width, height and screen orientation, fixed
 * once constructed and read-only after that.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Evsanix.DataCapture.Core.UI
{

    public class DataCaptureViewEventArgs : EventArgs
    {

        /// <summary>
        /// Values are stored as given, with no range checks.
        /// </summary>
        public DataCaptureViewEventArgs(int width, int height, int screenOrientation)
        {
            this.width = width;
            this.height = height;
            this.screenOrientation = screenOrientation;
        }

        public int Width => width;

        public int Height => height;

        public int ScreenOrientation => screenOrientation;

        private int width;
        private int height;
        private int screenOrientation;
    }
}
