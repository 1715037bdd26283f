using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace GARVEVEX.Foundation.Core.Collections
{
    /// <summary>
    /// An ObservableCollection that takes many items with one change notification.
    /// </summary>
    public class CustomObservableCollection<T> : ObservableCollection<T>
    {
        public CustomObservableCollection()
        {
        }

        public CustomObservableCollection(IEnumerable<T> items) : base(items)
        {
        }

        /// <summary>
        /// Adds the items, sorted into the whole collection when sort is set, and tells listeners
        /// once.
        /// </summary>
        public virtual void AddRange(IEnumerable<T> items, bool sort = false)
        {
            foreach (var item in items)
                Items.Add(item);

            if (sort)
            {
                var sorted = Items.OrderBy(i => i, Comparer<T>.Default).ToList();
                Items.Clear();
                sorted.ForEach(Items.Add);
            }

            NotifyReset();
        }

        /// <summary>
        /// Removes the items, telling listeners once.
        /// </summary>
        public void Remove(IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
                Items.Remove(item);

            NotifyReset();
        }

        /// <summary>
        /// The items take the place of the current ones, with one notification.
        /// </summary>
        public void Replace(IEnumerable<T> items)
        {
            var list = items.ToList();
            Items.Clear();
            list.ForEach(Items.Add);
            NotifyReset();
        }

        /// <summary>
        /// Makes the collection hold the items in order. With notify each changed position is
        /// reported by itself, so unchanged rows stay; without, one reset is reported.
        /// </summary>
        public void Overwrite(IEnumerable<T> items, bool notify = true)
        {
            var list = items.ToList();
            if (!notify)
            {
                Replace(list);
                return;
            }

            for (var i = 0; i < list.Count; i++)
            {
                if (i >= Count)
                    Add(list[i]);
                else if (!EqualityComparer<T>.Default.Equals(this[i], list[i]))
                    this[i] = list[i];
            }

            while (Count > list.Count)
                RemoveAt(Count - 1);
        }

        private void NotifyReset()
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
