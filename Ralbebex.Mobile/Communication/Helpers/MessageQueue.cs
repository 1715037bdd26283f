using System;

using GARVEVEX.Foundation.Core.Collections;
using GARVEVEX.Foundation.Core.Utils;

using Ralbebex.Mobile.Communication.Entities;
using Ralbebex.Mobile.Communication.Enums;
using GARVEVEX.Foundation.Core.Interfaces;

namespace Ralbebex.Mobile.Communication.Helpers
{
	/// <summary>
	/// Persisted priority queue of outgoing messages; Poll messages are thinned out so they don't
	/// pile up behind real work.
	/// </summary>
	public class MessageQueue<T> : DbPriorityQueue<T> where T : class, IMessageQueueEntity, new()
	{
		public PrefixLoggerProxy Logger { get; } = new PrefixLoggerProxy();

		public void LoadSavedMessages(IDatabaseService dbService, string queueId)
		{
            var savedMsgQue = dbService.Query<T>("select * from MessageQueue where QueueId = ? ", queueId);
            if (null != savedMsgQue)
            {
                // Sorts by the entity's IComparable order before loading, so restored messages
                // keep their order.
                savedMsgQue.Sort();
                AddRange(savedMsgQue);
            }
		}

		public bool OkToEnqueue(IMessageQueueEntity msg)
        {
            bool okq = true;
            
            if (msg.Command == Commands.Poll)
            {
                // Poll msg timer is running at a rate not accounting request and response time.
                // If IsEmptyOrAllGps() == false, queue always has other msg.
                if (IsEmptyOrAllGps() == false)
                {
                    // With non-GPS messages waiting, a Poll is accepted only if no Poll is already
                    // queued.
                    okq = (AreAny(t => t.Command == Commands.Poll) == false);
                }
            }

            if (okq == false)
            {
                Logger.Information($"{msg.Command} message discarded");
            }

            return okq;
        }


        /// <summary>
        /// If the "next item in queue" is a Poll message and the queue is
        /// not empty, we don't want to actually send the poll, so we set flag
        /// to discard and get next item.
        /// </summary>
        public bool OkToSend(IMessageQueueEntity msg)
        {
            // A Poll is sent only when nothing but GPS messages remain; otherwise other traffic
            // already reaches the server.
            return (msg.Command != Commands.Poll) || IsEmptyOrAllGps();
        }

        private bool IsEmptyOrAllGps()
        {
            // An empty queue counts as all GPS.
            return (Count == 0) || AreAll(t => t.Command == Commands.Gps);
        }

		public T GetNextMessage()
		{
            T msg = null;

            // Discarded Polls are dropped for good; returns null once the queue is empty.
            while ((msg = Dequeue()) != null)
            {
                Logger.Information($"Popped {msg.Command} message (TStamp: {msg.Timestamp}) from queue; {Count} remaining");

                if (OkToSend(msg) == true)
                {
                    break;
                }

                Logger.Debug($"{msg.Command} request discarded");            
            }

            return msg;
		}

        /// <summary>
        /// If the next item is present in queue, return it. don't dequeue it.
        /// </summary>
        /// <returns>The next message in queue.</returns>
        public T GetNextMessageInQueue()
        {
            // Peeks without removing; returns null when the queue is empty.
            T msg = null;

            while ((msg = NextInQueue()) != null)
            {
                return msg;
            }
            return null;
        }

    }
}
