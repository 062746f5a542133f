/*
 * Creates values on demand for keys and caches them, holding both keys and values only through
 * weak references so the cache never keeps either alive. Entries are grouped by the key's hash
 * code. Each lookup prunes entries whose key has been collected and matches the requested key by
 * reference. CreateElement, supplied by a subclass, is called when no entry exists or when the
 * entry's value has been collected.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.Common
{
    public abstract class WeakKeyValueCachedFactory<TKey, TValue>
        where TKey : class
        where TValue : class
    {
        /// <summary>
        /// Keyed by hash code rather than by the key object, so the dictionary holds no strong key
        /// reference; one bucket can hold entries for distinct keys with equal hashes, and emptied
        /// buckets stay in the dictionary.
        /// </summary>
        private readonly Dictionary<int, List<Entry>> _weakReferences = new Dictionary<int, List<Entry>>();

        public TValue this[TKey key]
        {
            get
            {
                int hash = (key).GetHashCode();
                Entry entry = null;

                if (_weakReferences.TryGetValue(hash, out var list))
                {
                    //Remove dead instance
                    foreach (var wr in list.ToList())
                    {
                        if (!wr.weakKey.TryGetTarget(out var k))
                            list.Remove(wr);
                        else if (k == key)
                            entry = wr;
                    }
                }
                else
                    _weakReferences.Add(hash, list = new List<Entry>());
                if (entry == null)
                {
                    TValue created = CreateElement(key);
                    list.Add(entry = new Entry(key, created));
                    return created;
                }
                // The key is still alive here, but its value may have been collected; the same
                // entry is then refilled rather than replaced.
                entry.weakValue.TryGetTarget(out TValue value);
                if (value == null)
                {
                    value = CreateElement(key);
                    entry.weakValue.SetTarget(value);
                }
                return value;
            }
        }

        protected abstract TValue CreateElement(TKey key);

        private class Entry
        {
            public readonly WeakReference<TValue> weakValue;
            public readonly WeakReference<TKey> weakKey;

            public Entry(TKey key, TValue value)
            {
                weakKey = new WeakReference<TKey>(key);
                weakValue = new WeakReference<TValue>(value);
            }
        }
    }
}
