/*
 * Carries a frame source and its new state to a C# handler. Both are stored as given without null
 * checks and cannot change after construction.
 */
using System;

namespace Evsanix.DataCapture.Core.Source
{
    public class StateChangedEventArgs : EventArgs
    {
        private IFrameSource source;
        private FrameSourceState newState;

        public StateChangedEventArgs(IFrameSource source, FrameSourceState newState)
        {
            this.source = source;
            this.newState = newState;
        }

        public IFrameSource Source
        {
            get { return source; }
        }

        public FrameSourceState NewState
        {
            get { return newState; }
        }
    }
}
