using System.Collections.Generic;

namespace GARVEVEX.Foundation.Core.Collections
{
    /// <summary>
    /// A first-in first-out queue that several threads may share. An empty queue gives the
    /// default value instead of throwing.
    /// </summary>
    public class ConcurrentQueue<T>
    {
        private readonly Queue<T> _queue = new Queue<T>();

        public int Count
        {
            get { lock (_queue) { return _queue.Count; } }
        }

        /// <summary>
        /// Adds the item at the end; returns the number of items queued after it.
        /// </summary>
        public int Enqueue(T item)
        {
            lock (_queue)
            {
                _queue.Enqueue(item);
                return _queue.Count;
            }
        }

        /// <summary>
        /// Removes and returns the first item, or the default when the queue is empty.
        /// </summary>
        public T DequeueOrDefault()
        {
            lock (_queue)
            {
                return _queue.Count > 0 ? _queue.Dequeue() : default(T);
            }
        }

        /// <summary>
        /// The first item, left in the queue, or the default when the queue is empty.
        /// </summary>
        public T Peek()
        {
            lock (_queue)
            {
                return _queue.Count > 0 ? _queue.Peek() : default(T);
            }
        }

        /// <summary>
        /// Empties the queue; returns the number of items removed.
        /// </summary>
        public int Clear()
        {
            lock (_queue)
            {
                var count = _queue.Count;
                _queue.Clear();
                return count;
            }
        }
    }
}
