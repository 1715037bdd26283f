using System.Collections.Generic;

namespace GARVEVEX.Foundation.Core.Collections
{
    /// <summary>
    /// A thread-safe queue whose reads give default when it is empty.
    /// </summary>
    public class ConcurrentQueue<T>
    {
        private readonly Queue<T> _queue = new Queue<T>();

        public int Count
        {
            get
            {
                lock (_queue)
                    return _queue.Count;
            }
        }

        /// <summary>
        /// Returns the number queued after the add.
        /// </summary>
        public int Enqueue(T item)
        {
            lock (_queue)
            {
                _queue.Enqueue(item);
                return _queue.Count;
            }
        }

        public T Peek()
        {
            lock (_queue)
                return _queue.Count > 0 ? _queue.Peek() : default(T);
        }

        public T DequeueOrDefault()
        {
            lock (_queue)
                return _queue.Count > 0 ? _queue.Dequeue() : default(T);
        }

        /// <summary>
        /// Returns how many items were dropped.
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
