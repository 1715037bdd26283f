using GARVEVEX.Foundation.Core.Models;
using SQLite;
using System;

namespace Ralbebex.Mobile.Persistence.Entities
{
    public class TextMessageEntity : EntityBase
    {
        #region properties
        /// <summary>
        /// DriverId.
        /// </summary>
	    public string DriverId { get; set; }

        /// <summary>
        /// Subject.
        /// </summary>
	    public string Subject { get; set; }

        /// <summary>
        /// Message Body.
        /// </summary>
        public string Body { get; set; }

        /// <summary>
        /// Timestamp.
        /// </summary>
        public string TStamp { get; set; }

        /// <summary>
        /// IsViewed.
        /// </summary>
	    public bool IsViewed { get; set; }

        /// <summary>
        /// true if message is sent from Driver.
        /// </summary>
	    public bool IsDriverMessage { get; set; }

        /// <summary>
        /// Message Guid.
        /// </summary>
	    public string wGlnGuid { get; set; }

        /// <summary>
        /// Reference Key for Ios.
        /// </summary>
	    public string MessageKey { get; set; }

        /// <summary>
        /// UserId.
        /// </summary>
	    public string UserId { get; set; }

        /// <summary>
        /// UserName.
        /// </summary>
	    public string UserName { get; set; }
        #endregion Properties

    }
}
