using GARVEVEX.Foundation.Core.Models;
using SQLite;
using System;

namespace Ralbebex.Mobile.Persistence.Entities
{
    /// <summary>
    /// Stored in the table DriverInfo, not one named after the class.
    /// </summary>
    [Table("DriverInfo")]
    public class LoggedDriverEntity : EntityBase
    {
        #region properties
        /// <summary>
        /// Driver Id
        /// </summary>
	    public string DriverId { get; set; }

        /// <summary>
        /// Driver Name
        /// </summary>
	    public string DriverName { get; set; }

        /// <summary>
        /// Center Key
        /// </summary>
	    public string CenterKey { get; set; }

        /// <summary>
        /// Driver Login Date in UTC
        /// </summary>
        public DateTime LoginDate { get; set; }
        #endregion Properties
    }
}
