using System;
using System.Collections.Generic;
using System.Linq;
using GARVEVEX.Foundation.Core.Interfaces;
using Unity;

namespace GARVEVEX.Foundation.Core.Collections
{
    /// <summary>
    /// A queue in the entities' own order (IComparable) that keeps each queued entity as a row of
    /// the database until it is dequeued, so the queue outlives the app.
    /// </summary>
    public class DbPriorityQueue<T> where T : class, IEntityBase, IComparable, new()
    {
        private readonly object _lock = new object();
        private readonly List<T> _items = new List<T>();

        [Dependency]
        public IDatabaseService Database { get; set; }

        public int Count
        {
            get
            {
                lock (_lock)
                    return _items.Count;
            }
        }

        /// <summary>
        /// Queues the entity and saves it.
        /// </summary>
        public void Enqueue(T item)
        {
            lock (_lock)
            {
                Insert(item);
                Database.InsertOrReplace(item);
            }
        }

        /// <summary>
        /// Queues entities that are already saved, e.g. those read back at start.
        /// </summary>
        public void AddRange(List<T> items)
        {
            lock (_lock)
                items.ForEach(Insert);
        }

        /// <summary>
        /// Takes the first entity off the queue and out of the database; null when empty.
        /// </summary>
        public T Dequeue()
        {
            lock (_lock)
            {
                var item = _items.FirstOrDefault();
                if (item != null)
                {
                    _items.RemoveAt(0);
                    Database.Delete(item);
                }
                return item;
            }
        }

        /// <summary>
        /// The first entity, left in the queue; null when empty.
        /// </summary>
        public T NextInQueue()
        {
            lock (_lock)
                return _items.FirstOrDefault();
        }

        public bool AreAny(Func<T, bool> predicate)
        {
            lock (_lock)
                return _items.Any(predicate);
        }

        public bool AreAll(Func<T, bool> predicate)
        {
            lock (_lock)
                return _items.All(predicate);
        }

        /// <summary>
        /// After the last entity that does not come later, so equal entities keep their order.
        /// </summary>
        private void Insert(T item)
        {
            var index = _items.FindLastIndex(i => i.CompareTo(item) <= 0) + 1;
            _items.Insert(index, item);
        }
    }
}
