// Stand-in for TheCodeKing.ActiveButtons.Utils.ListWithEvents<T> (TheCodeKing.ActiveButtons library),
// the base of SYTAREX.UI Misc/TitleBarButtons/ActiveItemsImpl.cs: a list that raises an event when an item
// is added or removed.
using System;
using System.Collections.ObjectModel;

namespace TheCodeKing.ActiveButtons.Utils
{
    /// <summary>The item an ItemAdded or ItemRemoved event is about.</summary>
    public class ListItemEventArgs<T> : EventArgs
    {
        public ListItemEventArgs(T item)
        {
            Item = item;
        }

        public T Item { get; }
    }

    /// <summary>A list that tells when items come and go; replacing an item counts as both.</summary>
    public class ListWithEvents<T> : Collection<T>
    {
        public event EventHandler<ListItemEventArgs<T>> ItemAdded;
        public event EventHandler<ListItemEventArgs<T>> ItemRemoved;

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            ItemAdded?.Invoke(this, new ListItemEventArgs<T>(item));
        }

        protected override void SetItem(int index, T item)
        {
            T old = this[index];
            base.SetItem(index, item);
            ItemRemoved?.Invoke(this, new ListItemEventArgs<T>(old));
            ItemAdded?.Invoke(this, new ListItemEventArgs<T>(item));
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];
            base.RemoveItem(index);
            ItemRemoved?.Invoke(this, new ListItemEventArgs<T>(item));
        }

        protected override void ClearItems()
        {
            var items = new T[Count];
            CopyTo(items, 0);
            base.ClearItems();
            foreach (T item in items)
                ItemRemoved?.Invoke(this, new ListItemEventArgs<T>(item));
        }
    }
}
