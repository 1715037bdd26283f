/*
 * Plain data holders with public fields: job and item counts, plus per-stop entries giving each
 * stop's id, name, status, item count and jobs.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ralbebex.Mobile.Routing.Model.Models
{
    public class DependencyInfo
    {
        public bool delivery;

        public int jobCount;

        public int itemCount;

        public List<DepStopInfo> depStopInfo;
    }

    public class DepStopInfo
    {
        public string stopId;

        public string stopName;

        public string stopStatus;

        public int itemCount;

        public List<Job> jobList;
    }
}
