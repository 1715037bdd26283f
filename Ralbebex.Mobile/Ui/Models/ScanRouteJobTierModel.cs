using Ralbebex.Mobile.Routing.Model.Enums;
using Ralbebex.Mobile.Routing.Model.Models;
using Ralbebex.Mobile.UiControls.Enums;

namespace Ralbebex.Mobile.Ui.Models
{
    /// <summary>
    /// A tier entry that wraps a single Job. All displayed values are read live from that Job.
    /// </summary>
    public class ScanRouteJobTierModel : ScanRouteBaseTierModel
    {
        public Job Job { get; private set; }

        /// <summary>
        /// return the underlying object
        /// </summary>
        public override object DataObj
        {
            get { return Job; }
        }

        /// <summary>
        /// Constructor, Model for the given Job.
        /// </summary>
        /// <param name="job">Job shown by this model.</param>
        public ScanRouteJobTierModel(Job job)
        {
            // The Job is not checked for null. TierId, Key, Sequence and the other getters
            // dereference it.
            Job = job;
        }

        /// <summary>
        /// _Override from base class
        /// TierId is Job ID taken from the DAO.
        /// </summary>
        public override string TierId => Job.Id;

        /// <summary>
        /// Get the Job's route sequence ID
        /// </summary>
        public override string Key => Job.JobKey;
        /// <summary>
        /// Get the Job sequence in route per DAO
        /// </summary>
        public override int Sequence => Job.Sequence;
        /// <summary>
        /// Get Main Text: the Job Key.
        /// </summary>
        public override string MainText => Key;
        /// <summary>
        /// Job description
        /// </summary>
        public override string InfoText1 => Job.Desc;
        /// <summary>
        /// Get the Job Status Ralbebex.Mobile.Routing.Model.Enums.RoutingStatus
        /// </summary>
        public override RoutingStatus Status => Job.Status;
        /// <summary>
        /// No End Job Swipe
        /// </summary>
        public override bool DisableLeftToRightSwipeGesture { get { return true; } }
    }
}
