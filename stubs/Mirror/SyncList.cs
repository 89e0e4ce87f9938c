// Stand-in for Mirror's SyncList<T>: a list whose every change (add, insert, set, remove, clear) is reported through Callback(op, index, oldItem, newItem), on the server and on the host client alike.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Mirror
{
    public class SyncList<T> : IList<T>, IReadOnlyList<T>
    {
        public enum Operation : byte { OP_ADD, OP_CLEAR, OP_INSERT, OP_REMOVEAT, OP_SET }

        readonly List<T> objects = new List<T>();
        readonly IEqualityComparer<T> comparer = EqualityComparer<T>.Default;

        public event Action<Operation, int, T, T> Callback;

        /// <summary>
        /// Only the callback learns of a change here, and nothing is recorded for sending to
        /// clients, whereas Mirror's SyncList also queues each change to be sent to observers.
        /// </summary>
        void Changed(Operation op, int index, T oldItem, T newItem)
        {
            Action<Operation, int, T, T> callback = Callback;
            if (callback != null) callback(op, index, oldItem, newItem);
        }

        public int Count { get { return objects.Count; } }
        public bool IsReadOnly { get { return false; } }

        /// <summary>Setting an equal value changes nothing and reports nothing.</summary>
        public T this[int index]
        {
            get { return objects[index]; }
            set
            {
                T oldItem = objects[index];
                if (comparer.Equals(oldItem, value)) return;
                objects[index] = value;
                Changed(Operation.OP_SET, index, oldItem, value);
            }
        }

        public void Add(T item)
        {
            objects.Add(item);
            Changed(Operation.OP_ADD, objects.Count - 1, default, item);
        }

        public void Insert(int index, T item)
        {
            objects.Insert(index, item);
            Changed(Operation.OP_INSERT, index, default, item);
        }

        public void RemoveAt(int index)
        {
            T oldItem = objects[index];
            objects.RemoveAt(index);
            Changed(Operation.OP_REMOVEAT, index, oldItem, default);
        }

        public bool Remove(T item)
        {
            int index = IndexOf(item);
            if (index < 0) return false;
            RemoveAt(index);
            return true;
        }

        public void Clear()
        {
            objects.Clear();
            Changed(Operation.OP_CLEAR, 0, default, default);
        }

        public int IndexOf(T item) { return objects.FindIndex(element => comparer.Equals(element, item)); }
        public bool Contains(T item) { return IndexOf(item) >= 0; }
        public void CopyTo(T[] array, int arrayIndex) { objects.CopyTo(array, arrayIndex); }
        public List<T>.Enumerator GetEnumerator() { return objects.GetEnumerator(); }
        IEnumerator<T> IEnumerable<T>.GetEnumerator() { return objects.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return objects.GetEnumerator(); }
    }
}
