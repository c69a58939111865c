// Stand-in for Slash.Unity.DataBind.Core.Data (Data Bind for Unity): Context, Property<T>, Collection<T> with change events a view can follow.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Slash.Unity.DataBind.Core.Data
{
    /// <summary>Base of a view model; its data lives in Property/Collection fields named xxxProperty.</summary>
    public class Context
    {
    }

    public class Property<T>
    {
        T _value;

        /// <summary>Raised with the new value whenever Value changes.</summary>
        public event Action<T> ValueChanged;

        public Property() { }
        public Property(T value) { _value = value; }

        public T Value
        {
            get { return _value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(_value, value)) return;
                _value = value;
                ValueChanged?.Invoke(value);
            }
        }
    }

    public class Collection<T> : IEnumerable<T>
    {
        readonly List<T> _items = new List<T>();

        public event Action<T> ItemAdded;
        public event Action Cleared;

        public int Count { get { return _items.Count; } }
        public T this[int index] { get { return _items[index]; } }

        public void Add(T item) { _items.Add(item); ItemAdded?.Invoke(item); }

        public void Clear() { _items.Clear(); Cleared?.Invoke(); }

        public IEnumerator<T> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
