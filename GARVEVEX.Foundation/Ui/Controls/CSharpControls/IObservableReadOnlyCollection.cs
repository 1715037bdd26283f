/*
 * Read-only indexed collection that also raises change notifications; covariant in T, so a
 * collection of a derived type can stand in for one of its base type.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

using Xamarin.Forms;

namespace GARVEVEX.Foundation.Ui.Controls.CSharpControls
{
    public interface IObservableReadOnlyCollection<out T> : IEnumerable<T>, INotifyCollectionChanged
    {
        int Count { get; }
        T this[int i] { get; }
    }
}
