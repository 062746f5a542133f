using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Provides extension methods for initializing and querying an extender cache.
    /// </summary>
    internal static class WeakExtensionCache
    {
        private static readonly Dictionary<int, LinkedList<WeakReference<KeyedExtensionEntry>>> Cache = new Dictionary<int, LinkedList<WeakReference<KeyedExtensionEntry>>>();

        public class ExtensionRecord
        {
            public Type ValueType;
            public string Name;
            public object Value;
        }

        internal sealed class KeyedExtensionEntry : ExtensionRecord
        {
            public object Owner;
        }

        /// <summary>
        /// Simplifies getting items from the cache.
        /// </summary>
        /// <typeparam name="TObject">The type of the cached value.</typeparam>
        /// <param name="key">The cache key of the owner.</param>
        /// <param name="owner">The object the value is attached to.</param>
        /// <param name="name">An optional name of the value.</param>
        /// <param name="value">The cached value, if found.</param>
        /// <returns>True if a value was found.</returns>
        private static bool TryGetCached<TObject>(int key, object owner, string name, out TObject value) where TObject : class
        {
            value = null;
            if (owner is IEntryCollection entries)
                return (value = entries.Entries.Where(e => e.ValueType == typeof(TObject)).Where(e => name == null || name == e.Name).Select(e => e.Value as TObject).FirstOrDefault()) != null;
            else if (!Cache.TryGetValue(key, out var list))
            {
                return false;
            }
            else
                return (value = WeakReferenceExtensions.GetAliveTargets(list).Where(e => e.ValueType == typeof(TObject)).Where(e => name == null || name == e.Name).Where(e => e.Owner == owner).Select(e => e.Value as TObject).FirstOrDefault()) != null;
        }

        /// <summary>
        /// Adds an item to the cache.
        /// </summary>
        /// <param name="value">The value to cache.</param>
        /// <param name="name">An optional name of the value.</param>
        /// <param name="key">The cache key of the owner.</param>
        /// <param name="owner">The object the value is attached to.</param>
        private static void AddToCache<TObject>(TObject value, string name, int key, object owner)
        {
            if (owner is IEntryCollection entries)
                entries.Entries.Add(new ExtensionRecord
                {
                    ValueType = typeof(TObject),
                    Name = name,
                    Value = value,
                });
            else
            {
                var cache = Cache;
                if (!cache.ContainsKey(key)) cache[key] = new LinkedList<WeakReference<KeyedExtensionEntry>>();
                WeakReferenceExtensions.AddTarget(cache[key], new KeyedExtensionEntry
                {
                    ValueType = typeof(TObject),
                    Name = name,
                    Value = value,
                    Owner = owner,
                });
            }
        }

        /// <summary>
        /// Removes all references whose linked objects no longer exist.
        /// </summary>
        private static void RemoveDeadEntries()
        {
            foreach (var key in Cache.Where(a => WeakReferenceExtensions.RemoveDeads<KeyedExtensionEntry>(a.Value)).Select(a => a.Key).ToArray())
                Cache.Remove(key);
        }

        /// <summary>
        /// Gets an extension value attached to the target, creating and caching it if needed.
        /// </summary>
        /// <typeparam name="T0">The type of extension.</typeparam>
        /// <param name="target">The target object.</param>
        /// <param name="name">An optional name of the value.</param>
        /// <param name="factory">An optional method creating a new instance.</param>
        /// <returns>The existing or newly created value.</returns>
        public static T0 GetOrCreateExtension<T0>(this object target, string name = null, Func<T0> factory = null) where T0 : class
        {
            if (target == null)
                throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 60607));

            RemoveDeadEntries();
            int key = target.GetHashCode();
            if (TryGetCached(key, target, name, out T0 value))
                return value;

            if (factory != null)
                value = factory();
            else
            {
                TypeInfo typeInfo = typeof(T0).GetTypeInfo();
                if (typeInfo.IsAssignableFrom(typeof(BindableValue<>)))
                    value = (T0)ObjectExtensions.Tap<object>(Activator.CreateInstance(typeof(BindableValue<>).MakeGenericType(target.GetType())), v => ((IObjectVisitor)v).Visit(target));
                else if (typeInfo.IsGenericType)
                    value = (T0)Activator.CreateInstance(typeInfo.GetGenericTypeDefinition().MakeGenericType(target.GetType()), new object[] { target });
                else
                    value = (T0)Activator.CreateInstance(typeof(T0), new object[] { target });
            }

            AddToCache(value, name, key, target);
            return value;
        }

        /// <summary>
        /// <para>Gets an extension property value, creating it if needed using the provided constructor when needed.</para>
        /// </summary>
        /// <typeparam name="TObject">The type of extension.</typeparam>
        /// <param name="target">The target object.</param>
        /// <param name="factory">A method to invoke to initialize a new instance.</param>
        /// <param name="propertyName">The name under which the value is stored.</param>
        /// <returns>The existing or newly created property value.</returns>
        public static TObject GetPropertyValue<TObject>(this object target, Func<TObject> factory, [CallerMemberName] string propertyName = null) where TObject : class
        {
            if (factory == null)
                throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 63402));
            if (propertyName == null)
                throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 58048));
            return GetOrCreateExtension<TObject>(target, propertyName, factory);
        }
    }
}
