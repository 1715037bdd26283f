/*
 * Describes a queued wireless message as stored in the MessageQueue table: its command, text or
 * raw body, timing, retry count and priority. IComparable lets a loaded list be sorted, as
 * MessageQueue.LoadSavedMessages does.
 */
using System;

using GARVEVEX.Foundation.Core.Interfaces;
using Ralbebex.Mobile.Communication.Enums;

namespace Ralbebex.Mobile.Communication.Entities
{
    /// <summary>
    /// Interface for database-persisted message queue entities.
    /// </summary>
    public interface IMessageQueueEntity : IEntityBase, IComparable
    {
        Commands Command { get; set; }
        string MessageBody { get; set; }
        byte[] MessageRawBody { get; set; }
        DateTime Timestamp { get; set; }
        int RetryCount { get; set; }
        int Priority { get; set; }
        /// <summary>
        /// The saved-message query filters on this column, so one table can hold several queues.
        /// </summary>
        string QueueId { get; set; }
    }
}
