using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;

namespace GARVEVEX.Foundation.Ui.Controls.Utilities
{
    public static class EnumerableUtil
    {
        /// <summary>
        /// The position of the item in the sequence, or -1 when it is not there.
        /// </summary>
        public static int IndexOf(this IEnumerable items, object item)
        {
            var index = 0;
            foreach (var each in items)
            {
                if (Equals(each, item))
                    return index;
                index++;
            }
            return -1;
        }

        /// <summary>
        /// Puts the items in the order of their keys, moving them within the collection so that
        /// its observers see moves, not a reset.
        /// </summary>
        public static void Sort<T, TKey>(this ObservableCollection<T> collection, Func<T, TKey> keySelector)
        {
            var sorted = collection.OrderBy(keySelector).ToList();
            for (var i = 0; i < sorted.Count; i++)
            {
                var from = i;
                while (!Equals(collection[from], sorted[i]))
                    from++;
                if (from != i)
                    collection.Move(from, i);
            }
        }
    }
}
