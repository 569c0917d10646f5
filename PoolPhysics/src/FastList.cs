/*
 * Keeps items in the first Count slots of a public array. It doubles the array when it is full,
 * and Remove shifts later items down so the order is kept.
 */
using System;
using System.Collections.Generic;

namespace PoolPhysics {
    /// <summary>
    /// Growable list whose backing array _items is open for index loops; slots from Count on are
    /// unused.
    /// </summary>
    public class FastList<T> {
        public T[] _items;
        private int count;

        public FastList() : this(4) { }

        public FastList(int capacity) {
            _items = new T[capacity];
        }

        public int Count { get { return count; } }

        /// <summary>
        /// Never shrinks below Count.
        /// </summary>
        public int Capacity {
            get { return _items.Length; }
            set { Array.Resize(ref _items, System.Math.Max(value, count)); }
        }

        public T this[int index] {
            // Only the array length is checked, so callers must keep index below Count; slots past
            // Count hold default values or stale items.
            get { return _items[index]; }
        }

        public void Add(T item) {
            // Grows to twice Count, or to 4 when the array is empty, so capacities run 0 or 4,
            // then 8, then 16.
            if (count == _items.Length) Capacity = System.Math.Max(4, count * 2);
            _items[count++] = item;
        }

        public bool Remove(T item) {
            // Only the first equal item within Count is removed; removing b from [a,b,c] shifts c
            // into slot 1 and clears slot 2.
            int i = Array.IndexOf(_items, item, 0, count);
            if (i < 0) return false;
            count--;
            Array.Copy(_items, i + 1, _items, i, count - i);
            _items[count] = default(T);
            return true;
        }

        public bool Contains(T item) {
            return Array.IndexOf(_items, item, 0, count) >= 0;
        }

        public T Find(Predicate<T> match) {
            for (int i = 0; i < count; i++)
                if (match(_items[i])) return _items[i];
            return default(T);
        }

        public void Clear() {
            Array.Clear(_items, 0, count);
            count = 0;
        }
    }
}
