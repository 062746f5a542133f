/*
 * Supplies small building blocks: an enumerator assembled from delegates, a lock-guarded optional
 * value, and three caches that build elements on demand. Each cache calls an abstract
 * CreateElement on a miss, and a sealed subclass per cache forwards that call to a factory
 * delegate given at construction. The two weak-key caches bucket entries by identity hash, match
 * keys by reference, and prune entries whose key was collected during each lookup. The weak-value
 * caches keep an entry after its value is collected and call the factory again to refill it.
 */
namespace SoldeVik.TelroDor.Internal
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Threading;

    /// <summary>
    /// Every member forwards to a delegate, so the caller's closures carry all iteration state;
    /// MoveNext and Current are required, while Dispose and Reset become no-ops when their delegate
    /// is null.
    /// </summary>
    internal sealed class FuncEnumerator<T0> : System.Collections.Generic.IEnumerator<T0>, System.Collections.IEnumerator, System.IDisposable {
        private readonly System.Func<T0> current;
        private readonly System.Action dispose;
        private readonly System.Action reset;
        private readonly System.Func<bool> moveNext;

        /// <summary>
        /// Throws ArgumentNullException when moveNext or current is null; dispose and reset may be
        /// omitted.
        /// </summary>
        public FuncEnumerator(System.Func<bool> moveNext, System.Func<T0> current, System.Action dispose = null, System.Action reset = null) {
            if (moveNext == null) {
                throw new System.ArgumentNullException("c");
            }
            if (current == null) {
                throw new System.ArgumentNullException("e");
            }
            this.moveNext = moveNext;
            this.current = current;
            this.dispose = dispose;
            this.reset = reset;
        }

        public bool MoveNext() {
            return moveNext();
        }

        /// <summary>
        /// Without a reset delegate this returns quietly instead of throwing, so callers cannot
        /// tell whether a rewind happened.
        /// </summary>
        public void Reset() {
            if (null != reset) {
                reset();
            }
        }

        /// <summary>
        /// The delegate runs on every read, so reading Current twice evaluates it twice and nothing
        /// is cached between MoveNext calls.
        /// </summary>
        public T0 Current => current();

        /// <summary>
        /// The non-generic view goes through the generic Current, boxing value-type elements.
        /// </summary>
        object System.Collections.IEnumerator.Current => Current;

        public void Dispose() {
            if (null != dispose) {
                dispose();
            }
        }

        /// <summary>
        /// GetCurrent reads Current of whatever enumerator has been stored in the field, so the
        /// field must be assigned first or the call throws NullReferenceException.
        /// </summary>
        private sealed class EnumeratorHolder {
            public System.Collections.Generic.IEnumerator<T0> enumerator;

            internal T0 GetCurrent() => enumerator.Current;
        }
    }

    /// <summary>
    /// Each instance owns two ValueHolder2 objects that start empty, with HasValue false.
    /// </summary>
    internal sealed class GraphNode<T0> {
        private readonly ValueHolder2<T0> firstValue = new ValueHolder2<T0>();
        private readonly ValueHolder2<T0> secondValue = new ValueHolder2<T0>();

        public GraphNode(System.Func<System.Collections.Generic.IEnumerable<GraphNode<T0>>> children, T0 value = default) {
        }
    }

    /// <summary>
    /// Holds at most one value; a separate flag tells "set to default" apart from "never set", and
    /// reads and writes take a Monitor lock on the instance itself.
    /// </summary>
    internal sealed class ValueHolder2<T0> {
        private T0 storedValue;
        private bool hasValue;

        public ValueHolder2() {
        }

        /// <summary>
        /// Assigning through the Value setter marks the holder as set even when initialValue is
        /// default or null.
        /// </summary>
        public ValueHolder2(T0 initialValue) {
            Value = initialValue;
        }

        public bool HasValue => hasValue;

        /// <summary>
        /// The getter throws InvalidOperationException while empty; the setter stores the value and
        /// marks it present in one locked step.
        /// </summary>
        public T0 Value {
            get {
                ValueHolder2<T0> holder = this;
                bool lockTaken = false;
                try {
                    // The ref overload sets lockTaken only once the lock is held, so the finally
                    // block releases only a lock that was actually acquired.
                    System.Threading.Monitor.Enter(holder, ref lockTaken);
                    if (!hasValue) {
                        throw new System.InvalidOperationException();
                    }
                    return storedValue;
                } finally {
                    if (lockTaken) {
                        System.Threading.Monitor.Exit(holder);
                    }
                }
            }
            set {
                ValueHolder2<T0> holder = this;
                bool lockTaken = false;
                try {
                    System.Threading.Monitor.Enter(holder, ref lockTaken);
                    storedValue = value;
                    hasValue = true;
                } finally {
                    if (lockTaken) {
                        System.Threading.Monitor.Exit(holder);
                    }
                }
            }
        }

        /// <summary>
        /// Resetting storedValue to default, not just clearing the flag, stops the holder from
        /// keeping a reference alive.
        /// </summary>
        public void Clear() {
            ValueHolder2<T0> holder = this;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(holder, ref lockTaken);
                hasValue = false;
                storedValue = default(T0);
            } finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(holder);
                }
            }
        }

        /// <summary>
        /// Checks the flag and reads the value under a single lock, so no writer can slip between
        /// the two as it could between HasValue and Value.
        /// </summary>
        public bool TryGetValue(out T0 result) {
            ValueHolder2<T0> holder = this;
            bool lockTaken = false;
            bool found;
            try {
                System.Threading.Monitor.Enter(holder, ref lockTaken);
                if (!hasValue) {
                    result = default(T0);
                    found = false;
                } else {
                    result = storedValue;
                    found = true;
                }
            } finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(holder);
                }
            }
            return found;
        }
    }

    /// <summary>
    /// Each miss calls the factory with the key; the key is held weakly while the returned value is
    /// held strongly.
    /// </summary>
    internal sealed class DelegateWeakKeyCache<T0, T1> : WeakKeyCache<T0, T1> where T0 : class {
        private readonly System.Func<T0, T1> factory;

        public DelegateWeakKeyCache(System.Func<T0, T1> factory) {
            this.factory = factory;
        }

        protected sealed override T1 CreateElement(T0 key) {
            return factory(key);
        }
    }

    /// <summary>
    /// Each miss, including a lookup whose earlier value was collected, calls the factory again for
    /// that key.
    /// </summary>
    internal sealed class DelegateWeakValueCache<T0, T1> : WeakValueCache2<T0, T1> where T1 : class {
        private readonly System.Func<T0, T1> factory;

        public DelegateWeakValueCache(System.Func<T0, T1> factory) {
            this.factory = factory;
        }

        protected sealed override T1 CreateElement(T0 key) {
            return factory(key);
        }
    }

    /// <summary>
    /// The factory runs on a first lookup, and again whenever the weakly held value has been
    /// collected.
    /// </summary>
    internal sealed class DelegateWeakKeyValueCache<T0, T1> : WeakKeyValueCache<T0, T1> where T0 : class where T1 : class {
        private readonly System.Func<T0, T1> factory;

        public DelegateWeakKeyValueCache(System.Func<T0, T1> factory) {
            this.factory = factory;
        }

        protected sealed override T1 CreateElement(T0 key) => factory(key);
    }

    /// <summary>
    /// Keys are held weakly and values strongly; buckets are indexed by identity hash, so two
    /// distinct instances that compare Equal still get separate entries.
    /// </summary>
    internal abstract class WeakKeyCache<T0, T1> where T0 : class {
        private readonly System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<KeyEntry>> buckets = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<KeyEntry>>();

        protected abstract T1 CreateElement(T0 key);

        public T1 this[T0 key] {
            get {
                System.Collections.Generic.List<KeyEntry> bucket = default(System.Collections.Generic.List<KeyEntry>);
                KeyEntry found = default(KeyEntry);
                System.Collections.Generic.List<KeyEntry>.Enumerator enumerator = default(System.Collections.Generic.List<KeyEntry>.Enumerator);
                KeyEntry entry = default(KeyEntry);
                T0 target = default(T0);
                // RuntimeHelpers.GetHashCode ignores any overridden GetHashCode, keeping the
                // bucket choice consistent with the reference comparison used below.
                int hash = RuntimeHelpers.GetHashCode(key);
                found = null;
                buckets.TryGetValue(hash, out bucket);
                if (null == bucket) {
                    // The new empty bucket is added right away; the miss path below then fills it.
                    buckets.Add(hash, bucket = new System.Collections.Generic.List<KeyEntry>());
                } else {
                    // Iterating a copy lets dead entries be removed from the real bucket inside
                    // the loop without invalidating the enumerator.
                    enumerator = System.Linq.Enumerable.ToList(bucket).GetEnumerator();
                    try {
                        while (enumerator.MoveNext()) {
                            entry = enumerator.Current;
                            // An entry whose key was collected is dropped; among live entries, ==
                            // compares references because T0 is only constrained to class.
                            if (!entry.keyReference.TryGetTarget(out target)) {
                                bucket.Remove(entry);
                            } else if (target == key) {
                                found = entry;
                            }
                        }
                    } finally {
                        enumerator.Dispose();
                    }
                }
                // CreateElement runs before the entry is added, so if it throws, the bucket is
                // left without an entry for this key.
                if (null == found) {
                    found = new KeyEntry(key) {
                        Value = CreateElement(key)
                    };
                    bucket.Add(found);
                }
                return found.Value;
            }
        }

        /// <summary>
        /// Pairs a weak reference to the key with a strongly held value.
        /// </summary>
        private sealed class KeyEntry {
            public T1 Value;

            public readonly System.WeakReference<T0> keyReference;

            public KeyEntry(T0 key) {
                keyReference = new System.WeakReference<T0>(key);
            }
        }
    }

    /// <summary>
    /// Keys are held strongly and matched by the dictionary's default comparer; only values are
    /// weak.
    /// </summary>
    internal abstract class WeakValueCache2<T0, T1> where T1 : class {
        private readonly System.Collections.Generic.Dictionary<T0, System.WeakReference<T1>> entries = new System.Collections.Generic.Dictionary<T0, System.WeakReference<T1>>();

        protected abstract T1 CreateElement(T0 key);

        public T1 this[T0 key] {
            get {
                T1 element = default(T1);
                // On a first lookup the element is returned from a local, keeping it reachable for
                // the caller; Dictionary.Add throws for a null key.
                if (!entries.TryGetValue(key, out var reference)) {
                    element = CreateElement(key);
                    entries.Add(key, new System.WeakReference<T1>(element));
                    return element;
                }
                // A collected value is rebuilt and written back into the same WeakReference, so
                // the dictionary entry is reused rather than replaced.
                if (!reference.TryGetTarget(out element)) {
                    element = CreateElement(key);
                    reference.SetTarget(element);
                }
                return element;
            }
        }
    }

    /// <summary>
    /// Both key and value are held weakly; lookup follows the same identity-hash bucket scheme as
    /// WeakKeyCache.
    /// </summary>
    internal abstract class WeakKeyValueCache<T0, T1> where T0 : class where T1 : class {
        private readonly System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<KeyValueEntry>> buckets = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<KeyValueEntry>>();

        protected abstract T1 CreateElement(T0 key);

        public T1 this[T0 key] {
            get {
                System.Collections.Generic.List<KeyValueEntry> bucket = default(System.Collections.Generic.List<KeyValueEntry>);
                KeyValueEntry found = default(KeyValueEntry);
                T1 element = default(T1);
                T0 target = default(T0);
                int hash = RuntimeHelpers.GetHashCode(key);
                found = null;
                buckets.TryGetValue(hash, out bucket);
                if (null == bucket) {
                    buckets.Add(hash, bucket = new System.Collections.Generic.List<KeyValueEntry>());
                } else {
                    // Looping over a copy again allows removing dead-key entries from the real
                    // bucket mid-scan.
                    foreach (KeyValueEntry entry in System.Linq.Enumerable.ToList(bucket)) {
                        if (!entry.keyReference.TryGetTarget(out target)) {
                            bucket.Remove(entry);
                        } else if (target == key) {
                            found = entry;
                        }
                    }
                }
                // Returning the fresh element from a local keeps it strongly reachable for the
                // caller, since the entry holds it only weakly.
                if (null == found) {
                    element = CreateElement(key);
                    found = new KeyValueEntry(key, element);
                    bucket.Add(found);
                    return element;
                }
                // TryGetTarget leaves element null when the value was collected; a factory that
                // returns null also lands here, so each later lookup calls it again.
                found.valueReference.TryGetTarget(out element);
                if (null == element) {
                    element = CreateElement(key);
                    found.valueReference.SetTarget(element);
                }
                return element;
            }
        }

        /// <summary>
        /// Both references are created together, so an entry never has a key without a value slot.
        /// </summary>
        private class KeyValueEntry {
            public readonly System.WeakReference<T1> valueReference;

            public readonly System.WeakReference<T0> keyReference;

            public KeyValueEntry(T0 key, T1 value) {
                keyReference = new System.WeakReference<T0>(key);
                valueReference = new System.WeakReference<T1>(value);
            }
        }
    }
}
