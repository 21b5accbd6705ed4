// Stand-in for Infragistics.Shared (base objects and keyed collections of the Infragistics controls).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Infragistics.Shared
{
    public abstract class SubObjectBase
    {
        public object Tag { get; set; }
        public event Infragistics.Win.PropertyChangedEventHandler SubObjectPropChanged;
        public virtual void Dispose() { }
    }

    public abstract class KeyedSubObjectBase : SubObjectBase
    {
        public virtual string Key { get; set; }
        public override string ToString() { return Key ?? base.ToString(); }
    }

    public abstract class DisposableObjectCollectionBase : ICollection
    {
        protected readonly ArrayList List = new ArrayList();
        public int Count { get { return List.Count; } }
        public IEnumerator GetEnumerator() { return List.GetEnumerator(); }
        public void CopyTo(Array array, int index) { List.CopyTo(array, index); }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return List.SyncRoot; } }
    }

    /// <summary>Plain list of sub objects reachable by index or by key (stand-in collection base).</summary>
    public class SubObjectsCollection<T> : DisposableObjectCollectionBase, IEnumerable<T>, IList where T : class
    {
        /// <summary>Turns an object given through IList into an item (items pass through).</summary>
        protected virtual T ConvertItem(object value) { return (T)value; }
        int IList.Add(object value) { return Add(value as T ?? ConvertItem(value)); }
        bool IList.Contains(object value) { return value is T && Contains((T)value); }
        int IList.IndexOf(object value) { return value is T ? IndexOf((T)value) : -1; }
        void IList.Insert(int index, object value) { Insert(index, value as T ?? ConvertItem(value)); }
        void IList.Remove(object value) { if (value is T) Remove((T)value); }
        object IList.this[int index] { get { return this[index]; } set { throw new NotSupportedException(); } }
        bool IList.IsFixedSize { get { return false; } }
        bool IList.IsReadOnly { get { return false; } }

        public event EventHandler CollectionChanged;
        protected virtual string KeyOf(T item) { var k = item as KeyedSubObjectBase; return k == null ? null : k.Key; }
        protected virtual void OnChanged() { var h = CollectionChanged; if (h != null) h(this, EventArgs.Empty); }
        public virtual T this[int index] { get { return (T)List[index]; } }
        public virtual T this[string key]
        {
            get
            {
                foreach (T t in List) if (string.Equals(KeyOf(t), key, StringComparison.OrdinalIgnoreCase)) return t;
                throw new ArgumentException("Key not found: " + key);
            }
        }
        public virtual T this[object keyOrIndex] { get { return keyOrIndex is int ? this[(int)keyOrIndex] : this[Convert.ToString(keyOrIndex)]; } }
        public virtual int Add(T item) { int i = List.Add(item); OnAdded(item); OnChanged(); return i; }
        protected virtual void OnAdded(T item) { }
        protected virtual void OnRemoved(T item) { }
        public virtual void AddRange(T[] items) { if (items != null) foreach (var i in items) Add(i); }
        public virtual void AddRange(IEnumerable<T> items) { if (items != null) foreach (var i in items) Add(i); }
        public virtual void Insert(int index, T item) { List.Insert(index, item); OnAdded(item); OnChanged(); }
        public virtual void Remove(T item) { if (List.Contains(item)) { List.Remove(item); OnRemoved(item); OnChanged(); } }
        public virtual void RemoveAt(int index) { Remove(this[index]); }
        public virtual void Clear() { foreach (T t in new ArrayList(List)) Remove(t); }
        public bool Contains(T item) { return List.Contains(item); }
        public int IndexOf(T item) { return List.IndexOf(item); }
        public int IndexOf(string key) { for (int i = 0; i < List.Count; i++) if (string.Equals(KeyOf((T)List[i]), key, StringComparison.OrdinalIgnoreCase)) return i; return -1; }
        public bool Exists(string key) { return IndexOf(key) >= 0; }
        public T[] ToArray() { var a = new T[List.Count]; List.CopyTo(a); return a; }
        // over the items as they were (the code removes items while it walks a collection)
        public new IEnumerator<T> GetEnumerator() { foreach (T t in ToArray()) yield return t; }
        IEnumerator<T> IEnumerable<T>.GetEnumerator() { return GetEnumerator(); }
    }

    public class KeyedSubObjectsCollectionBase : SubObjectsCollection<KeyedSubObjectBase> { }
}
