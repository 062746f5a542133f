/*
 * Sorted key–value store that serializes through ISerializable as a flat object whose member names
 * are the keys' text, in key order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SoldeVik.TelroDor.Tools.Statistics
{
    [Serializable]
    public sealed class StatisticsPropertiesDictionary<TKey, TValue> : ISerializable
    {
        /// <summary>
        /// SortedList keeps entries ordered by the key type's default comparer, which fixes the
        /// order of the written members.
        /// </summary>
        private readonly SortedList<TKey, TValue> _list = new SortedList<TKey, TValue>();

        public StatisticsPropertiesDictionary()
        { }

        /// <summary>
        /// The deserialization constructor reads nothing from info, so the list starts empty.
        /// </summary>
        private StatisticsPropertiesDictionary(SerializationInfo info, StreamingContext context)
        { }

        public TValue this[TKey index]
        {
            get { return _list[index]; }
            // The setter adds a missing key or replaces an existing value.
            set { _list[index] = value; }
        }

        public int Count
        {
            get { return _list.Count; }
        }

        public void Add(TKey key, TValue value)
        {
            // Unlike the indexer, Add throws if the key already exists.
            _list.Add(key, value);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            foreach (TKey key in _list.Keys)
                info.AddValue(key.ToString(), _list[key]);  // _list[key] is of type 'TValue', so whatever serialization this type supports must be present.
        }
    }
}
