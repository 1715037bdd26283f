/*
 * Break timer control; StartTimer takes its duration in milliseconds, and both start and resume
 * report success as a bool.
 */
namespace Ralbebex.Mobile.Core.Interfaces
{
	public interface IBreakTimer
	{
		bool StartTimer(long durationInMs);
		bool Resume();
		void CancelTimer();
	}
}
