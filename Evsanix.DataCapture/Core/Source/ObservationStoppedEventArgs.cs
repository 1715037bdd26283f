/*
 * Carries the frame source whose observation stopped to a C# handler, stored as given and
 * read-only afterwards.
 */
using System;

namespace Evsanix.DataCapture.Core.Source
{
    public class ObservationStoppedEventArgs : EventArgs
    {
        private IFrameSource source;

        public ObservationStoppedEventArgs(IFrameSource source)
        {
            this.source = source;
        }

        public IFrameSource Source
        {
            get { return source; }
        }
    }
}
