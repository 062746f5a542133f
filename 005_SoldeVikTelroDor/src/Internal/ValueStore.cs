/*
 * Keeps per-instance property values outside the instances, in one static table. The table is
 * grouped first by runtime type, then by GetCleanHash, then by a list of entries. Each entry holds
 * a weak reference to an instance and a map from store key to value. Create hands each new store
 * the next sequential key, so stores share entries per instance but not values. Entries whose
 * instance was collected are removed whenever a lookup walks past them.
 */
#pragma warning disable CA1031, EXTEXP0018
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class ValueStore
    {
        /// <summary>
        /// After this many reads and writes on one store, the next SetValue scans the whole bucket
        /// to purge dead entries instead of stopping at the match, then resets the counter.
        /// </summary>
        private const int GCPass = 10000;
        private static readonly Dictionary<Type, Dictionary<int, List<ValueEntry>>> WeakTable = new();
        private static int _count;
        private int _checkCount;
        private readonly int _key;
        private readonly object _defaultValue;

        protected ValueStore(int key, object defaultValue)
        {
            _key = key;
            _defaultValue = defaultValue;
        }

        public static ObservedProperty<TX, TV> Create<TX, TV>(TV defaultValue, ValueChangedHandler<TX, TV> changedHandler = null)
        {
            // Keys start at 0 and are shared across all TX and TV combinations.
            var result = new ObservedProperty<TX, TV>(_count, defaultValue, changedHandler);
            _count++;
            return result;
        }

        protected object SetValue(object instance, object value)
        {
            _checkCount++;
            var type = instance.GetType();
            if (!WeakTable.TryGetValue(type, out var table))
            {
                WeakTable.Add(type, table = new Dictionary<int, List<ValueEntry>>());
            }
            var cleanHash = instance.GetCleanHash();
            table.TryGetValue(cleanHash, out var list);
            if (list is null) table.Add(cleanHash, list = new List<ValueEntry>());
            ValueEntry item = null;
            if (_checkCount < GCPass)
            {
                // ToList iterates a copy, so entries can be removed from list inside the loop. The
                // == operator on object compares references, so only the same instance matches.
                foreach (var entry in list.ToList())
                {
                    if (!entry.target.TryGetTarget(out var t)) list.Remove(entry);
                    else if (t == instance)
                    {
                        item = entry;
                        break;
                    }
                }
            }
            else
            {
                foreach (var entry in list.ToList())
                {
                    if (!entry.target.TryGetTarget(out var t)) list.Remove(entry);
                    else if (t == instance) item = entry;
                }
                _checkCount = 0;
            }

            if (item is null) list.Add(item = new ValueEntry(instance));
            // The returned previous value is null, not the default value, when this key was never
            // set for the instance.
            item.Values.TryGetValue(_key, out var previous);
            item.Values[_key] = value;
            return previous;
        }

        protected object GetValue(object instance)
        {
            _checkCount++;
            var type = instance.GetType();
            if (!WeakTable.TryGetValue(type, out var table)) return _defaultValue;
            var cleanHash = instance.GetCleanHash();
            table.TryGetValue(cleanHash, out var list);
            if (list is null) return _defaultValue;
            ValueEntry item = null;
            foreach (var entry in list.ToList())
            {
                if (!entry.target.TryGetTarget(out var t)) list.Remove(entry);
                else if (t == instance)
                {
                    item = entry;
                    break;
                }
            }

            // Falls back to the default value when the instance has no entry or no value for this
            // key.
            return item?.Values.TryGetValue(_key, out var result) == true ? result : _defaultValue;
        }

        internal class ValueEntry
        {
            public readonly WeakReference<object> target;
            public readonly Dictionary<int, object> Values;

            public ValueEntry(object instance)
            {
                target = new WeakReference<object>(instance);
                Values = new Dictionary<int, object>();
            }
        }
    }
}
