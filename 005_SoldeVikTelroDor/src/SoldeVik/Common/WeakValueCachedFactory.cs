/*
 * Caches created values per key, holding each value weakly. A lookup returns the cached object
 * while it is alive and recreates it after collection.
 */
namespace SoldeVik.Common
{
    using System;
    using System.Collections.Generic;

    public abstract class WeakValueCachedFactory<TKey, TValue>
        where TValue : class
    {
        private readonly Dictionary<TKey, WeakReference<TValue>> dictionary = new Dictionary<TKey, WeakReference<TValue>>();

        private TValue GetElement(TKey key)
        {
            WeakReference<TValue> entry;
            TValue value;
            if (dictionary.TryGetValue(key, out entry))
            {
                // A collected value is rebuilt and stored back into the existing weak reference,
                // so a key's dictionary entry is never removed or replaced.
                if (entry.TryGetTarget(out value) == false)
                {
                    value = CreateElement(key);
                    entry.SetTarget(value);
                }
            }
            else
            {
                value = CreateElement(key);
                dictionary.Add(key, new WeakReference<TValue>(value));
            }

            return value;
        }

        public TValue this[TKey key] { get { return GetElement(key); } }

        protected abstract TValue CreateElement(TKey key);
    }
}
