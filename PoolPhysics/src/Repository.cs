/*
 * A collection of identifiable objects backed by a FastList. Objects added with Id 0 receive the
 * next id from an IdGenerator that starts at 1, and after adds the generator is moved to the
 * highest stored Id plus one so generated ids stay above preset ones. Changed fires after an add
 * or remove that alters the store; Remove leaves the generator untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PoolPhysics.Components;

namespace PoolPhysics
{
    public class Repository<T> where T : class, IIdentifiable
    {
        private IdGenerator idGenerator;

        public event Action Changed;

        public FastList<T> Store { get { return this.store; } }
        private FastList<T> store = new FastList<T>();

        public Repository()
        {
            this.idGenerator = new IdGenerator(1);
        }

        public Repository(IEnumerable<T> initialCollection) : this()
        {
            this.Add(initialCollection);
        }

        /// <summary>
        /// This exposes the list's backing array directly; only indices below Count hold items,
        /// which is how both Find methods read it.
        /// </summary>
        public T[] RawArray { get { return this.store._items; } }

        public void Add(T value)
        {
            // Null values and values already in the store are skipped silently, and Changed is not
            // raised.
            if (value != null && !this.store.Contains(value))
            {
                this.performObjectAdd(value);
                this.UpdateGeneratorID();

                if (this.Changed != null)
                {
                    this.Changed();
                }
            }
        }

        public void Add(IEnumerable<T> values)
        {
            var hasChanged = false;

            foreach (var value in values)
            {
                if (value != null && !this.store.Contains(value))
                {
                    this.performObjectAdd(value);
                    hasChanged = true;
                }

                // The generator is re-synced after every element, even skipped ones, so an Id-0
                // item gets an id above those added earlier in the same batch: adding Ids 5 then 0
                // sets the next id to 6, and the second item gets 6.
                this.UpdateGeneratorID();
            }

            // For a batch, Changed fires at most once, after the whole sequence is stored.
            if (hasChanged && this.Changed != null)
            {
                this.Changed();
            }
        }

        private void UpdateGeneratorID()
        {
            uint hightestIdValue = 0;

            for (int i = 0; i < this.store.Count; i++)
            {
                // A linear scan over every item; an empty store leaves the maximum at 0, so the
                // next id becomes 1.
                if (this.store[i].Id > hightestIdValue)
                {
                    hightestIdValue = this.store[i].Id;
                }
            }

            // At uint.MaxValue, the + 1 wraps to 0 under default unchecked arithmetic.
            this.idGenerator.SetNextId(hightestIdValue + 1);
        }

        private void performObjectAdd(T value)
        {
            // Id 0 marks an object without an id; a nonzero Id is kept as given.
            if (value.Id == 0)
            {
                value.Id = this.idGenerator.GetNextId();
            }

            this.store.Add(value);
        }

        public void Remove(uint id)
        {
            var val = this.store.Find(x => x.Id == id);
            this.Remove(val);
        }

        public void Remove(T value)
        {
            if (this.store.Contains(value))
            {
                this.store.Remove(value);

                if (this.Changed != null)
                {
                    this.Changed();
                }
            }
        }

        /// <summary>
        /// Returns the first match in insertion order, or null when nothing matches.
        /// </summary>
        public T Find(Predicate<T> predicate)
        {
            for (var i = 0; i < this.store.Count; i++)
            {
                var val = this.store._items[i];
                if (predicate(val))
                {
                    return val;
                }
            }

            return null;
        }

        public V Find<V>(Predicate<V> predicate) where V : class
        {
            for (var i = 0; i < this.store.Count; i++)
            {
                // Items that are not a V are skipped rather than passed to the predicate.
                var val = this.store._items[i] as V;
                if (val != null && predicate(val))
                {
                    return val;
                }
            }

            return null;
        }

        public int Count { get { return this.store.Count; } }
    }
}
