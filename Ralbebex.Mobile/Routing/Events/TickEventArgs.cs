using System;

namespace Ralbebex.Mobile.Routing.Events
{
	/// <summary>
	/// Base class for progress ticks. Progress is a percentage, and both times are in milliseconds.
	/// </summary>
	public class TickEventArgs : EventArgs
	{
		// progress in %
		public double Progress { get; set; }
		// ElapsedTime in Milliseconds
		public int ElapsedTime { get; set; }
		// remaining time in milliseconds
		public int RemainingTime { get; set; }
	}
}
