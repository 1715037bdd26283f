/*
 * Carries one TorchState from a torch listener callback to event handlers.
 */
using System;

namespace Evsanix.DataCapture.Core.Source
{
	public class TorchEventArgs : EventArgs
	{
		TorchState state;

		public TorchEventArgs(TorchState state)
		{
			this.state = state;
		}

		public TorchState State { get { return state; } }
	}
}
