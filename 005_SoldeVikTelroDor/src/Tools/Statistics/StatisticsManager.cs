/*
 * Tracks statistics per component name in two concurrent maps: a history of StatisticsProperties
 * sets for each component, and the one set now receiving updates. Every value-changing call
 * reaches the current set through GetProperties, which reuses it while it is Pending and otherwise
 * appends a fresh set to the history and makes that current. CommitProperties commits the current
 * set, can seed the next one as a clone, and raises PropertiesCommited. Readers see only Committed
 * sets, and RemoveWrittenProperties discards Written data and drops components left with no sets.
 * Elapsed-time values are measured by calling BeginSetElapsedTimeValue and then
 * EndSetElapsedTimeValue for the same component and property.
 */
using ArcGIS.Desktop.Mapping;
using System;
using SoldeVik.TelroDor.Internal;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SoldeVik.TelroDor.Tools.Statistics
{
    public static class StatisticsManager
    {
        #region Fields 

        /// <summary>
        /// Every properties set created for a component, in creation order, including committed
        /// ones, until RemoveWrittenProperties takes out those in the Written state.
        /// </summary>
        private static readonly ConcurrentDictionary<string, List<StatisticsProperties>> _properties = new();
        /// <summary>
        /// The set that updates go to for each component; after a commit without cloning it still
        /// holds the committed set until GetProperties replaces it.
        /// </summary>
        private static readonly ConcurrentDictionary<string, StatisticsProperties> _currentProperties = new();

        #endregion

        #region Events 

        /// <summary>
        /// Raised with a null sender and empty arguments after each commit that completes without
        /// an exception.
        /// </summary>
        public static event EventHandler? PropertiesCommited;

        #endregion

        #region Private methods

        /// <summary>
        /// Returns the current set while it is Pending; otherwise creates a new set, appends it to
        /// the component's history and makes it current. For example, after set A is committed, the
        /// next call adds set B to the list and points the current entry at B. Returns null when
        /// the history list is missing and TryAdd fails, so the caller's update is dropped.
        /// Exceptions are logged, not rethrown.
        /// </summary>
        private static StatisticsProperties? GetProperties(string componentName)
        {
            if (String.IsNullOrEmpty(componentName))
            {
                throw new ArgumentException("Component name cannot be null or empty");
            }

            StatisticsProperties propValue = null;

            try
            {
                if (_currentProperties.TryGetValue(componentName, out propValue) &&
                    propValue.State == StatisticsPropertiesState.Pending)
                {
                    return propValue;
                }

                // Creates an empty history list only when the component has none yet; the list is
                // assigned inside the TryAdd argument.
                if (!_properties.TryGetValue(componentName, out var commitedList) &&
                    !_properties.TryAdd(componentName, commitedList = []))
                {
                    return null;
                }

                commitedList.Add(propValue = new StatisticsProperties());

                _currentProperties[componentName] = propValue;
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }

            return propValue;
        }

        /// <summary>
        /// Does nothing if the component has no current set. With cloneCurrentForNew, the committed
        /// set's clone, minus the excluded property types, is appended to the history and becomes
        /// current, so later updates continue from the copied values instead of an empty set. An
        /// exception is logged and the event is then not raised.
        /// </summary>
        public static void CommitProperties(string componentName, bool cloneCurrentForNew = false,
            params StatisticsPropertyType[] excludedPropertiesFromClone)
        {
            if (String.IsNullOrEmpty(componentName))
            {
                throw new ArgumentException("Component name cannot be null or empty");
            }

            try
            {
                if (!_currentProperties.TryGetValue(componentName, out var props))
                {
                    return;
                }

                props.Commit();

                if (cloneCurrentForNew)
                {
                    var cloned = props.Clone();

                    // Guards against a caller passing an explicit null array for the params
                    // argument.
                    foreach (var item in excludedPropertiesFromClone ?? Enumerable.Empty<StatisticsPropertyType>())
                    {
                        cloned.RemoveProperty(item);
                    }

                    _properties[componentName].Add(cloned);
                    _currentProperties[componentName] = cloned;
                }

                PropertiesCommited?.Invoke(null, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Cannot commit component properties");
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Increments through the property's own IncreaseValue; a property type absent from the set
        /// is silently ignored.
        /// </summary>
        public static void IncreaseValue(string componentName, StatisticsPropertyType propertyType)
        {
            if (String.IsNullOrEmpty(componentName))
            {
                throw new ArgumentException("Component name cannot be null or empty");
            }

            try
            {
                var componentProperties = GetProperties(componentName);
                if (componentProperties == null)
                {
                    return;
                }

                var prop = componentProperties.GetProperty(propertyType);
                if (prop == null)
                {
                    return;
                }

                prop.IncreaseValue();
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Cannot increase value");
            }
        }

        /// <summary>
        /// Appends " value" amount times to the property's text. Example: existing "a", value "b",
        /// amount 2 gives "a b b"; a null existing value starts from an empty string, giving " b
        /// b". Zero appends nothing, and a negative amount makes Enumerable.Range throw, which is
        /// caught and logged.
        /// </summary>
        public static void IncreaseValue(string componentName, StatisticsPropertyType propertyType,
            object value, int amount = 1)
        {
            if (String.IsNullOrEmpty(componentName))
            {
                throw new ArgumentException("Component name cannot be null or empty");
            }

            try
            {
                var componentProperties = GetProperties(componentName);
                if (componentProperties == null)
                {
                    return;
                }

                var prop = componentProperties.GetProperty(propertyType);

                if (prop != null)
                {
                    var val = prop.Value?.ToString() ?? string.Empty;
                    val += String.Join(string.Empty, Enumerable.Range(0, amount).Select(i => $" {value}"));
                    prop.SetValue(val);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Cannot increase value");
            }
        }

        /// <summary>
        /// Replaces the property's value; unknown property types are ignored, like the other update
        /// methods.
        /// </summary>
        public static void SetValue(string componentName, StatisticsPropertyType propertyType, object value)
        {
            if (String.IsNullOrEmpty(componentName))
            {
                throw new ArgumentException("Component name cannot be null or empty");
            }

            try
            {
                var componentProperties = GetProperties(componentName);
                if (componentProperties == null)
                {
                    return;
                }

                var prop = componentProperties.GetProperty(propertyType);

                if (prop != null)
                {
                    prop.SetValue(value);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Cannot set value");
            }
        }

        /// <summary>
        /// Yields null when no set is available or the property is not an
        /// ElapsedTimeStatisticsProperty, because of the as cast. Calling it can create a new
        /// current set as a side effect of GetProperties.
        /// </summary>
        private static ElapsedTimeStatisticsProperty? GetElapsedTimeProperty(string componentName,
            StatisticsPropertyType propertyType)
        {
            if (String.IsNullOrEmpty(componentName))
            {
                throw new ArgumentException("Component name cannot be null or empty");
            }

            var componentProperties = GetProperties(componentName);

            return componentProperties?.GetProperty(propertyType) as ElapsedTimeStatisticsProperty;
        }

        /// <summary>
        /// Unlike SetValue, a missing elapsed-time property throws ArgumentException to the caller
        /// instead of being ignored. The span is stored as ticks, so 1.5 seconds becomes
        /// 15,000,000.
        /// </summary>
        public static void SetElapsedTimeValue(string componentName, StatisticsPropertyType propertyType,
            TimeSpan timeSpan)
        {
            var prop = GetElapsedTimeProperty(componentName, propertyType);

            if (prop == null)
            {
                throw new ArgumentException("Cannot find the elapsed time property");
            }

            try
            {
                prop.SetValue(timeSpan.Ticks);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Cannot begin set elapsed time value");
            }
        }

        /// <summary>
        /// Begin to count the time elapsed until a call to EndSetElapsedTimeValue is made
        /// </summary>
        /// <param name="componentName">The component name</param>
        /// <param name="propertyType">The property type</param>
        public static void BeginSetElapsedTimeValue(string componentName, StatisticsPropertyType propertyType)
        {
            var prop = GetElapsedTimeProperty(componentName, propertyType);

            if (prop == null)
            {
                throw new ArgumentException("Cannot find the elapsed time property");
            }

            try
            {
                prop.BeginSetValue();
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Cannot begin set elapsed time value");
            }
        }

        /// <summary>
        /// Call this method after BeginSetElapsedTimeValue
        /// </summary>
        /// <param name="componentName">The component name</param>
        /// <param name="propertyType">The property type</param>
        public static void EndSetElapsedTimeValue(string componentName, StatisticsPropertyType propertyType)
        {
            // The property is looked up again through GetProperties, so a commit between Begin and
            // End makes End reach a different set than the one Begin started.
            var prop = GetElapsedTimeProperty(componentName, propertyType);

            if (prop == null)
            {
                throw new ArgumentException("Cannot find the elapsed time property");
            }

            try
            {
                prop.EndSetValue();
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Cannot end set elapsed time value");
            }
        }

        /// <summary>
        /// Returns null for a component with no history. Otherwise returns a new list holding only
        /// the Committed sets, so later additions to the history do not appear in it.
        /// </summary>
        public static IReadOnlyCollection<StatisticsProperties> GetCommittedProperties(string componentName)
        {
            if (String.IsNullOrEmpty(componentName))
            {
                throw new ArgumentException("Component name cannot be null or empty");
            }

            if (!_properties.TryGetValue(componentName, out var list))
            {
                return null;
            }

            return list.Where(p => p.State == StatisticsPropertiesState.Committed).ToList().AsReadOnly();
        }

        /// <summary>
        /// One entry per component name present when the keys are read, each holding the filtered
        /// snapshot built by the overload above.
        /// </summary>
        public static IReadOnlyDictionary<string, IReadOnlyCollection<StatisticsProperties>> GetCommittedProperties()
        { 
            return new ReadOnlyDictionary<string, IReadOnlyCollection<StatisticsProperties>>(
                _properties.Keys.ToDictionary(componentName => componentName, 
                componentName => GetCommittedProperties(componentName)
                ));
        }

        /// <summary>
        /// First removes whole sets in the Written state, then asks each remaining set to drop its
        /// own written properties. Names of components left without sets are collected and removed
        /// after the loop, so the dictionary is not changed while it is being enumerated. The
        /// current-set map is not touched here.
        /// </summary>
        public static void RemoveWrittenProperties()
        {
            try
            {
                var emptyComponents = new List<string>();

                foreach (var pair in _properties)
                {
                    var componentName = pair.Key;
                    var componentProps = pair.Value;

                    // RemoveAll edits the history list itself, so earlier snapshots from
                    // GetCommittedProperties keep their contents.
                    componentProps.RemoveAll(p => p.State == StatisticsPropertiesState.Written);

                    if (!componentProps.Any())
                    {
                        emptyComponents.Add(componentName);
                    }

                    foreach (var item in componentProps)
                    {
                        item.RemoveWrittenProperties();
                    }
                }

                foreach (var item in emptyComponents)
                {
                    _properties.TryRemove(item, out _);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Cannot remove committed properties");
            }
        }

        #endregion
    }
}
