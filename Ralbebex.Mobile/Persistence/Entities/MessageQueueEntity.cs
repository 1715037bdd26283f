/*
 * Persists one queued command with its body, local timestamp, retry count, sync flag and priority
 * in the MessageQueue table. Instances compare by timestamp first, and ties put the higher
 * priority first.
 */
using System;
using Ralbebex.Mobile.Communication.Entities;
using Ralbebex.Mobile.Communication.Enums;
using GARVEVEX.Foundation.Core.Models;
using SQLite;
using GARVEVEX.Foundation.Core.Utils;
using System.Diagnostics;

namespace Ralbebex.Mobile.Persistence.Entities
{
    [Table("MessageQueue")]
    [DebuggerDisplay("{DebuggerDisplay}")]
    public class MessageQueueEntity : EntityBase,
        IMessageQueueEntity,
        IComparable
    {
        #region Attributes
        /// <summary>
        /// Defaults to the construction time in local kind, so an entity that is never assigned
        /// still has a timestamp.
        /// </summary>
        private DateTime _timestamp = DateTime.Now;
        #endregion Attributes

        #region properties
        /// <summary>
        /// Command.
        /// </summary>
	    public Commands Command { get; set; }

        /// <summary>
        /// Message Body.
        /// </summary>
        public string MessageBody { get; set; }

        /// <summary>
        /// Marked Ignore, so the raw bytes get no table column; only MessageBody is stored.
        /// </summary>
        [Ignore]
        public byte[] MessageRawBody { get; set; }

        /// <summary>
        /// Timestamp in local time
        /// </summary>
        public DateTime Timestamp
        {
            get => _timestamp;
            // A UTC value is converted to local time, while a Local or Unspecified value keeps its
            // ticks and is only labelled Local, so 10:00 Unspecified stays 10:00.
            set
            {
                // Always store the value as local time
                if (value.Kind == DateTimeKind.Utc)
                {
                    _timestamp = value.ToLocalTime();
                }
                else
                {
                    _timestamp = new DateTime(value.Ticks, DateTimeKind.Local);
                }
            }
        }

        /// <summary>
        /// Failed count for updating handset data.
        /// </summary>
	    public int RetryCount { get; set; }
        /// <summary>
        /// Indicate whether this entity is synchronized or not.
        /// </summary>
	    public bool IsSynchronized { get; set; }

        /// <summary>
        /// Message priority.
        /// </summary>
	    public int Priority { get; set; }

        public string QueueId { get; set; }
        #endregion Properties

        [Ignore]
        private string DebuggerDisplay => $"Command = {Command}, TStamp = {Timestamp.ToLocalTime():HH:mm:ss}, Priority = {Priority}";

        /// <summary>
        /// Throws NotSupportedException for any argument that is not an IMessageQueueEntity,
        /// including null.
        /// </summary>
        public int CompareTo(object obj)
        {
            var other = obj as IMessageQueueEntity;
            if (other == null)
                throw new NotSupportedException("not supported MessageQueueEntity");

            var compareResult = DateTimeUtil.Compare(this.Timestamp, other.Timestamp);
            
            if (compareResult == 0)
            {
                // The operands are swapped, so at equal timestamps priority 5 sorts before
                // priority 1.
                return other.Priority.CompareTo(this.Priority);
            }

            return compareResult;
        }
    }
}
