/*
 * Groups items under a key so one group can be bound as a list with a header.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ralbebex.Mobile.Ui.Helpers
{
    public class GroupObservableCollection<K, T> : ObservableCollection<T>
    {
        public K Key { get; private set; }

        public GroupObservableCollection(K key, IEnumerable<T> items)
        {
            Key = key;

            foreach (var item in items)
            {
                // Adding through Items skips CollectionChanged events while the group is being
                // filled.
                this.Items.Add(item);
            }
        }
    }
}
