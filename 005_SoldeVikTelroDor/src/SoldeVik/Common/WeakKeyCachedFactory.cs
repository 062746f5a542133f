/*
 * Caches one created value per live key object while holding keys only weakly. Entries are grouped
 * by key hash code, and within a group keys are matched by reference.
 */
namespace SoldeVik.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public abstract class WeakKeyCachedFactory<TKey, TValue>
        where TKey : class
    {
        private class CacheEntry
        {
            public TValue Value;
            public readonly WeakReference<TKey> ofKey;

            public CacheEntry(TKey ofKey)
            {
                this.ofKey = new WeakReference<TKey>(ofKey);
            }
        }

        /// <summary>
        /// Keyed by hash code. Each list holds entries for distinct key objects sharing that hash,
        /// including entries whose keys were collected.
        /// </summary>
        private readonly Dictionary<int, List<CacheEntry>> dictionary = new Dictionary<int, List<CacheEntry>>();

        private TValue GetElement(TKey key)
        {
            bool trueOnNewOrFalseOnExistingCache;
            List<CacheEntry> listWithSameHash;
            CacheEntry found = null;
            // The flag becomes true when no list exists yet for this hash. For example, two
            // different key objects both hashing to 7 end up as two entries in the same list.
            if (trueOnNewOrFalseOnExistingCache = dictionary.TryGetValue(key.GetHashCode(), out listWithSameHash) == false)
                dictionary.Add(key.GetHashCode(), listWithSameHash = new List<CacheEntry>());
            else
            {
                // Iterates a copy so dead entries can be removed from the real list during the
                // loop. Pruning happens only for the bucket being looked up.
                foreach (var i in listWithSameHash.ToList())
                {
                    TKey gotKey;
                    if (i.ofKey.TryGetTarget(out gotKey) == false)
                        listWithSameHash.Remove(i);
                    else
                    {
                        // Reference comparison, since `TKey` is only constrained to `class`. Equal
                        // but distinct key objects get separate values.
                        if (gotKey == key)
                            found = i;
                    }
                }
            }

            if (found != null)
                return found.Value;

            var entry = new CacheEntry(key)
            {
                Value = CreateElement(key)
            };
            listWithSameHash.Add(entry);

            return entry.Value;
        }

        public TValue this[TKey key] { get { return GetElement(key); } }

        protected abstract TValue CreateElement(TKey key);
    }
}
