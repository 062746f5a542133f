/*
 * Holds at most one statistics property per property type in a concurrent dictionary and moves
 * them through states as a group. GetProperty creates missing entries on demand, Commit and Write
 * set this set's state and then pass the same call to every stored property, and Clone builds a
 * new set from per-property copies. After Commit, adding or removing entries throws until Write
 * changes the state again. RemoveWrittenProperties removes entries by each property's own state.
 */
using System;
using System.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Tools.Statistics
{
    /// <summary>
    /// Represents a set of statistics properties keyed by their type.
    /// </summary>
    public sealed class StatisticsProperties
    {
        public StatisticsPropertiesState State { get; private set; }

        /// <summary>
        /// Returns the stored property for the type, or creates, stores and returns a new one when
        /// none exists.
        /// </summary>
        public StatisticsProperty GetProperty(StatisticsPropertyType propertyType)
        {
            if (!_properties.TryGetValue(propertyType, out StatisticsProperty property))
            {
                // Only the Committed state blocks creation, so after Write new types can be added
                // again.
                if (State == StatisticsPropertiesState.Committed)
                    throw new InvalidOperationException("Cannot add properties once committed.");

                property = new StatisticsProperty(propertyType);

                _properties[propertyType] = property;
            }
            return property;
        }

        public IReadOnlyDictionary<StatisticsPropertyType, StatisticsProperty> GetProperties()
        {
            return _properties.AsReadOnly();
        }

        public void Commit()
        {
            State = StatisticsPropertiesState.Committed;

            foreach (StatisticsProperty property in _properties.Values)
                property.Commit();
        }

        public void Write()
        {
            State = StatisticsPropertiesState.Written;
            foreach (StatisticsProperty property in _properties.Values)
                property.Write();
        }

        public StatisticsProperties Clone()
        {
            // The clone's State is not copied and keeps its default value.
            StatisticsProperties clone = new();
            foreach (KeyValuePair<StatisticsPropertyType, StatisticsProperty> kv in _properties)
                clone._properties[kv.Key] = kv.Value.Clone();

            return clone;
        }

        public void RemoveProperty(StatisticsPropertyType propertyType)
        {
            if (State == StatisticsPropertiesState.Committed)
                throw new InvalidOperationException("Cannot remove properties once committed.");

            // Removing a type that is not present does nothing.
            _ = _properties.TryRemove(propertyType, out _);
        }

        public void RemoveWrittenProperties()
        {
            // The matching keys are gathered into an array first, then removed one by one; an
            // entry is dropped when the property's own State is Written, whatever this set's State
            // is.
            StatisticsPropertyType[] keys = _properties.Where(kv => kv.Value.State == StatisticsPropertiesState.Written).Select(kv => kv.Key).ToArray();
            for (int i = 0; i < keys.Length; i++)
                _ = _properties.TryRemove(keys[i], out StatisticsProperty _);
        }

        private readonly ConcurrentDictionary<StatisticsPropertyType, StatisticsProperty> _properties = new();
    }
}
