/*
 * Builds one child view per item from ItemsSource and ItemTemplate, rebuilding all children
 * whenever either property changes. When the source raises INotifyCollectionChanged, add, remove,
 * move and replace notifications become matching child insertions and removals, so child positions
 * are kept in step with item indices. If SelectedCommand is set when views are created, each view
 * gets a tap gesture. A tap sets SelectedItem, which raises SelectedItemChanged, and then executes
 * SelectedCommand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;

using GARVEVEX.Foundation.Ui.Controls.Utilities;
using Xamarin.Forms;
using static Xamarin.Forms.StackLayout;

namespace Ralbebex.Mobile.Ui.Core.Views
{
    public class XStackLayout : StackLayout
    {
        private static readonly Type DeclaringType = typeof(XStackLayout);

        public static readonly BindableProperty ItemsSourceProperty =
            BindablePropertyUtil.Create<object>(
                "ItemsSource", 
                DeclaringType, 
                BindingMode.OneWay,
                propertyChanged: OnDataSourceChanged);

        public static readonly BindableProperty ItemTemplateProperty =
            BindablePropertyUtil.Create<DataTemplate>(
                "ItemTemplate", 
                DeclaringType, 
                BindingMode.OneWay,
                propertyChanged: OnDataSourceChanged);

        /// <summary>
        /// Although bound OneWay, this is also written from inside the control by
        /// ItemSelectedCommand when an item is tapped.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty =
            BindablePropertyUtil.Create<object>(
                "SelectedItem", 
                DeclaringType,
                BindingMode.OneWay,
                propertyChanged: OnSelectedItemChanged);

        public static readonly BindableProperty SelectedCommandProperty =
            BindablePropertyUtil.Create<ICommand>(
                "SelectedCommand", 
                DeclaringType, 
                BindingMode.OneWay);

        public static readonly BindableProperty SelectedCommandParameterProperty =
            BindablePropertyUtil.Create<object>(
                "SelectedCommandParameter", 
                DeclaringType, 
                BindingMode.OneWay);

        protected readonly ICommand ItemSelectedCommand;

        public XStackLayout() : base()
        {
            // The tapped item becomes SelectedItem first. The command then receives
            // SelectedCommandParameter, not the tapped item.
            ItemSelectedCommand = new Command<object>(item =>
            {
                SelectedItem = item;
                SelectedCommand?.Execute(SelectedCommandParameter);
            });
        }

        public event EventHandler<SelectedItemChangedEventArgs> SelectedItemChanged;

        /// <summary>
        /// A source that is not enumerable is wrapped in a one-element array, so a single object
        /// renders as one child. A null source yields null and no children.
        /// </summary>
        protected IEnumerable Items
        {
            get
            {
                IEnumerable items = null;
                object source = ItemsSource;
                
                if (source != null)
                {
                    items = source as IEnumerable ?? new[] {source};
                }

                return items;
            }
        }

        public object ItemsSource
        {
            get
            {
                return GetValue(ItemsSourceProperty);
            }
            set
            {
                SetValue(ItemsSourceProperty, value);
            }
        }

        public DataTemplate ItemTemplate
        {
            get
            {
                return (DataTemplate)GetValue(ItemTemplateProperty);
            }
            set
            {
                SetValue(ItemTemplateProperty, value);
            }
        }
        
        public object SelectedItem
        {
            get
            {
                return GetValue(SelectedItemProperty);
            }
            set
            {
                SetValue(SelectedItemProperty, value);
            }
        }

        public ICommand SelectedCommand
        {
            get
            {
                return (ICommand)GetValue(SelectedCommandProperty);
            }
            set
            {
                SetValue(SelectedCommandProperty, value);
            }
        }

        public object SelectedCommandParameter
        {
            get
            {
                return GetValue(SelectedCommandParameterProperty);
            }
            set
            {
                SetValue(SelectedCommandParameterProperty, value);
            }
        }

        private static void OnDataSourceChanged(
            BindableObject bindable, object oldValue, object newValue)
        {
            // This handler serves both ItemsSource and ItemTemplate. For a template change the old
            // value is never a collection, so only the rebuild happens. Refresh subscribes to the
            // new source.
            var control = (XStackLayout)bindable;
            // This is a reference comparison, so assigning the same collection instance again does
            // not rebuild.
            if (newValue != oldValue)
            {
                var oldNotifyCollectionChanged = oldValue as INotifyCollectionChanged;

                if (oldNotifyCollectionChanged != null)
                {
                    oldNotifyCollectionChanged.CollectionChanged -= control.OnCollectionChanged;
                }

                control.Refresh();
            }
        }

        private static void OnSelectedItemChanged(
            BindableObject bindable, object oldValue, object newValue)
        {
            var control = (XStackLayout)bindable;
            if (newValue != oldValue)
            {
                control.SetSelectedItem(newValue);
            }
        }

        protected virtual View CreateItemView(object item)
        {
            var view = ItemTemplate.CreateContent() as View;
            if (view != null)
            {
                view.BindingContext = item;

                // Gestures are attached only if SelectedCommand is set when the view is created.
                // Setting it later affects only views built by a later Refresh or collection
                // change.
                if (SelectedCommand != null)
                {
                    var gesture = new TapGestureRecognizer
                    {
                        Command = ItemSelectedCommand,
                        CommandParameter = item
                    };
                    AddGesture(view, gesture);
                }
            }

            return view;
        }

        /// <summary>
        /// The same recognizer instance is added to the view and, recursively, to the children of
        /// any Layout&lt;View&gt;. A view that already has a recognizer is skipped together with
        /// its whole subtree.
        /// </summary>
        protected void AddGesture(View view, TapGestureRecognizer gesture)
        {
            if (!view.GestureRecognizers.Any())
            {
                view.GestureRecognizers.Add(gesture);

                var container = view as Layout<View>;

                if (container != null)
                {
                    foreach (View child in container.Children)
                    {
                        AddGesture(child, gesture);
                    }
                }
            }
        }

        protected virtual void SetSelectedItem(object item)
        {
            // The index is -1 when there is no source.
            SelectedItemChanged?.Invoke(this,
                new SelectedItemChangedEventArgs(item, Items?.IndexOf(item) ?? -1));
        }

        protected void InsertView(int index, View view)
        {
            // Null views are skipped, so a template that does not produce a View adds nothing.
            if (view != null)
            {
                Children.Insert(index, view);
            }
        }

        protected virtual void InsertItem(int index, object item)
        {
            InsertView(index, CreateItemView(item));
        }

        /// <summary>
        /// The index advances per item to keep source order. Inserting [a, b] at 2 puts a at 2 and
        /// b at 3.
        /// </summary>
        protected void InsertItemRange(int index, IEnumerable items)
        {
            foreach (object item in items)
            {
                InsertItem(index++, item);
            }
        }

        protected void InsertViewRange(int index, IEnumerable views)
        {
            foreach (var view in views)
            {
                InsertView(index++, view as View);
            }
        }

        protected virtual View RemoveAt(int index)
        {
            View view = Children[index];
            Children.RemoveAt(index);
            return view;
        }

        protected View[] RemoveRange(int index, int count)
        {
            var items = new View[count];
            // Each pass removes at the same index because later children shift down. On five
            // children, RemoveRange(1, 3) removes the original children 1, 2 and 3 and returns
            // them in that order.
            for (int i = 0; count-- > 0; i++)
            {
                items[i] = RemoveAt(index);
            }
            return items;
        }
        
        protected void RemoveViewForItem(object item)
        {
            // The match is by reference on BindingContext and takes the first hit, so each call
            // removes at most one view even if the same item appears more than once.
            var view = Children.FirstOrDefault(v => v.BindingContext == item);

            if (view != null)
            {
                Children.Remove(view);
            }
        }

        protected void RemoveViewsForItems(IEnumerable items)
        {
            foreach (object item in items)
            {
                RemoveViewForItem(item);
            }
        }
        
        protected virtual void Refresh()
        {
            // Clearing first means a rebuild never leaves views from an earlier source or
            // template.
            Children.Clear();

            IEnumerable items = Items;
            if (items != null)
            {
                InsertItemRange(0, items);
                
                var notifyCollectionChanged = items as INotifyCollectionChanged;
                if (notifyCollectionChanged != null)
                {
                    // Unsubscribing before subscribing keeps a repeated Refresh on the same
                    // collection from attaching the handler twice.
                    notifyCollectionChanged.CollectionChanged -= OnCollectionChanged;
                    notifyCollectionChanged.CollectionChanged += OnCollectionChanged;
                }
            }
        }

        protected void HandleAdd(NotifyCollectionChangedEventArgs e)
        {
            int startIndex = e.NewStartingIndex;

            // A starting index of -1 means the position is unknown, so the new views are appended
            // at the end.
            if (startIndex == -1)
            {
                startIndex = Children.Count;
            }

            InsertItemRange(startIndex, e.NewItems);
        }

        protected void HandleRemove(NotifyCollectionChangedEventArgs e)
        {
            int startIndex = e.OldStartingIndex;

            // With a known index, that many views are removed from that position. Otherwise each
            // old item's view is looked up by its binding context.
            if (startIndex != -1)
            {
                RemoveRange(startIndex, e.OldItems.Count);
            }
            else
            {
                RemoveViewsForItems(e.OldItems);
            }
        }

        protected void HandleMove(NotifyCollectionChangedEventArgs e)
        {
            int oldIndex = e.OldStartingIndex;
            int newIndex = e.NewStartingIndex;
            int count = e.OldItems.Count;
            
            // The views are removed and then reinserted, not recreated. With [a, b, c], oldIndex
            // 0, newIndex 2 and count 1, removing a gives [b, c], and inserting at 2 gives [b, c,
            // a].
            InsertViewRange(newIndex, RemoveRange(oldIndex, count));
        }

        protected void OnCollectionChanged(
            object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                default:
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Reset rebuilds every child from the current source.
                    Refresh();
                    break;
                case NotifyCollectionChangedAction.Add:
                    HandleAdd(e);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    HandleRemove(e);
                    break;
                case NotifyCollectionChangedAction.Move:
                    HandleMove(e);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    // Replace runs as a removal of OldItems followed by an insertion of NewItems
                    // at their own indices.
                    HandleRemove(e);
                    HandleAdd(e);
                    break;
            }
        }
    }
}
