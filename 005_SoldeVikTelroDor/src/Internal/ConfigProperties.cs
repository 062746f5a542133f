/*
 * Builds, by reflection, a flat list of the registry-backed settings exposed by a configuration
 * object and by any configuration objects nested in it. Each public readable property tagged with
 * RegistryValueNameAttribute becomes one ConfigPropertyEntry. Untagged properties that hold
 * another ConfigDescriptorBase, or a List of them, are walked recursively, so their tagged
 * properties join the same list.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class ConfigDescriptorBase
    {
        protected ConfigDescriptorBase ()
        { }

        /// <summary>
        /// Returns a new empty list on each call; ResourceNamedConfig and LanguageConfig override
        /// it with the same result.
        /// </summary>
        public virtual List<string> GetResourceNames() => new();

        public virtual List<PropertyDescriptor> GetPropertyDescriptors()
        {
            return PropertyDescriptorFactory.GetFilteredProperties(this);
        }

        /// <summary>
        /// Worked case: this object has a tagged property A named "a" and an untagged property G
        /// holding a group whose property B is tagged "b". The result is [a owned by this, b owned
        /// by G]. Value3 points at the object that declares the property, not at the root.
        /// </summary>
        internal virtual IEnumerable<RegistrySettingsStore.ConfigPropertyEntry> CollectProperties()
        {
            var propList = new List<RegistrySettingsStore.ConfigPropertyEntry>();

            var props = GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

            for (int i = 0; i < props.Length; i++)
            {
                var prop = props[i];

                if (!prop.CanRead)
                    continue;

                // The lookup passes inherit as true, so a tag declared on an overridden base
                // property still counts.
                var pcat = prop.GetCustomAttributes(typeof(RegistryValueNameAttribute), true).OfType<RegistryValueNameAttribute>().FirstOrDefault();

                if (pcat != null)
                {
                    propList.Add(new RegistrySettingsStore.ConfigPropertyEntry
                    {
                        Property = prop,
                        Value3 = this,
                        Name = pcat.ValueName,
                        PropertyName = prop.Name,
                    }
                    );
                    // A tagged property is not searched further, even when its type is itself a
                    // configuration class.
                    continue;
                }

                var propType = prop.PropertyType;

                if ((propType.IsClass && typeof(ConfigDescriptorBase).IsAssignableFrom(propType)) ||
                    (propType.IsInterface && typeof(IConfigDescriptor).IsAssignableFrom(propType)))
                {
                    // A null value is skipped without error. So is an interface-typed value that
                    // is not a ConfigDescriptorBase.
                    if (prop.GetValue(this, null) is ConfigDescriptorBase property)
                    {
                        propList.AddRange(property.CollectProperties());
                    }
                }
                else
                {
                    if (prop.PropertyType.IsGenericType &&
                        prop.PropertyType.GetGenericTypeDefinition().IsAssignableFrom(typeof(List<>)))
                    {
                        if (prop.GetValue(this, null) is IList dim)
                        {
                            // Only list items that are ConfigDescriptorBase are walked; other
                            // items are ignored.
                            foreach (var group in dim.OfType<ConfigDescriptorBase>())
                            {
                                propList.AddRange(group.CollectProperties());
                            }
                        }
                    }
                }
            }

            return propList;
        }
    }

    internal abstract class ResourceNamedConfig
        : ConfigDescriptorBase
    {
        protected ResourceNamedConfig ()
        { }

        public override List<string> GetResourceNames() => new();
    }
}
