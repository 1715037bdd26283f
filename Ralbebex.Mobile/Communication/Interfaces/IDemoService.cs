/*
 * Exposes demo data: the schedule for the next poll and the route update file names.
 */
using System.Collections.Generic;

namespace Ralbebex.Mobile.Communication.Interfaces
{
	public interface IDemoService
	{
		string ScheduleForNextPoll { get; set; }
        List<string> RouteUpdateFilenames { get; }
	}
}
