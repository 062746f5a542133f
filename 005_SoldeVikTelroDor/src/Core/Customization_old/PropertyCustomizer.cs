/*
 * Holds one customizable setting, either a leaf value or a group of nested settings, and moves it
 * between a target object, the Windows registry and an in-memory value. Load fills the value from
 * the current-user registry, with a local-machine fallback, or from the object itself, and falls
 * back to DefaultValue when nothing valid is found. Apply writes the stored value onto an object's
 * property through reflection, and Save reads it back through the Value setter, which validates it
 * and persists it. A customizer with child Properties holds no value of its own and passes each
 * call down to its children, using the object found in (or created for) its own property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Core.Customization_old
{
    public sealed class PropertyCustomizer
    {
        /// <summary>
        /// Backing store for Value; Load assigns it directly, so loaded values skip the setter's
        /// type check and registry write.
        /// </summary>
        private object _value;

        public string PropertyName { get; set; }
        public Type PropertyType { get; set; }
        public bool IsHidden { get; set; }
        public object DefaultValue { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Value/label pairs for the setting; nothing in this class reads it, and IsValueInDomain
        /// checks against Values, Min and Max instead.
        /// </summary>
        public IEnumerable<Tuple<object, string>> Domain { get; set; }
        public string RegistryKey { get; set; }
        public string ToolRegistryKey { get; set; }
        public object Min { get; set; }
        public object Max { get; set; }
        public IEnumerable<object> Values { get; set; }
        public CustomizablePropertyApplyOnType ApplyOn { get; set; }
        public XtSpecialCustomizablePropertyType SpecialCustomizableProperty { get; set; }
        public bool DontSaveToRegistry { get; set; }
        /// <summary>
        /// Child customizers for a composite property; when this has any items, the property's own
        /// object is the target for every child call.
        /// </summary>
        public ObservableCollection<PropertyCustomizer> Properties { get; set; }

        public object Value
        {
            get => _value;
            set
            {
                // A repeated non-null value is ignored, so an unchanged setting causes no registry
                // write.
                if (_value != null && Equals(_value, value))
                {
                    return;
                }
                // Null passes the type check here and is judged only by the domain check that
                // follows.
                if (value != null && !PropertyType.IsInstanceOfType(value))
                {
                    return;
                }
                if (!string.IsNullOrEmpty(GetValidationError(value)))
                {
                    return;
                }
                // The value is kept only if it is a group, is not persisted, or the registry write
                // succeeded; a failed write leaves the old value in place.
                if (Properties.Any() || DontSaveToRegistry || SaveValueToRegistry(value))
                {
                    _value = value;
                }
            }
        }

        /// <summary>
        /// Returns null when the value passes IsValueInDomain, otherwise a message naming whichever
        /// of Min and Max are set; with neither set, the message has no range part.
        /// </summary>
        public string GetValidationError(object value)
        {
            if (IsValueInDomain(value))
            {
                return null;
            }

            string validationError = string.Empty;
            if (Min != null && Max == null)
            {
                validationError = $"The value must not be less than {Min}.";
            }
            else if (Min == null && Max != null)
            {
                validationError = $"The value must not be greater than {Max}.";
            }
            else if (Min != null && Max != null)
            {
                validationError = $"The value must be between {Min} and {Max}.";
            }

            return $"The value is not valid. {validationError}";
        }

        private bool IsValueInDomain(object value)
        {
            //only allow values in the range between min and max
            if (Min is IComparable && ((IComparable)Min).CompareTo(value) > 0)
            {
                return false;
            }
            if (Max is IComparable && ((IComparable)Max).CompareTo(value) < 0)
            {
                return false;
            }

            //only allow values with the specific values
            if (Values != null)
            {
                return Values.Any(v => EqualityComparer<object>.Default.Equals(v, value));
            }
            else
            {
                return IsValueDefined(value);
            }

        }

        /// <summary>
        /// Non-enum types always count as defined; enums are checked against their declared
        /// members.
        /// </summary>
        private bool IsValueDefined(object value)
        {
            if (PropertyType.IsEnum)
            {
                var isFlags = Attribute.GetCustomAttribute(PropertyType, typeof(FlagsAttribute)) != null;
                if (isFlags)
                {
                    var val = Convert.ToUInt64(value);
                    var enumValues = Enum.GetValues(PropertyType).Cast<object>().Reverse();
                    var remainingVal = val;
                    foreach (var v in enumValues)
                    {
                        var n = Convert.ToUInt64(v);
                        if ((val & n) == n)
                        {
                            val -= n;
                            if (val == 0)
                            {
                                return true;
                            }
                        }
                    }
                    // Reached only when no subtraction brought the value to zero; this accepts an
                    // input of zero when the enum has no zero member.
                    if (remainingVal == 0)
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    return Enum.IsDefined(PropertyType, value);
                }
            }

            return true;
        }

        public void Save(object obj)
        {
            // The property is looked up by name on the object's runtime type.
            PropertyInfo propertyInfo = obj.GetType().GetProperty(PropertyName);

            if (Properties.Any())
            {
                // A null group object is replaced by a new instance of PropertyType, which needs a
                // parameterless constructor, and stored on the owner so the children have a
                // target.
                var defVal = propertyInfo.GetValue(obj);
                if (defVal == null)
                {
                    defVal = Activator.CreateInstance(PropertyType);
                    propertyInfo.SetValue(obj, defVal);
                }

                foreach (var item in Properties)
                {
                    item.Save(defVal);
                }
            }
            else
            {
                // Going through the setter means the object's value is validated and written to
                // the registry before it is kept.
                Value = propertyInfo.GetValue(obj);
            }
        }

        public void Apply(object obj)
        {
            PropertyInfo propertyInfo = obj.GetType().GetProperty(PropertyName);

            if (Properties.Any())
            {
                var defVal = propertyInfo.GetValue(obj);
                if (defVal == null)
                {
                    defVal = Activator.CreateInstance(PropertyType);
                    propertyInfo.SetValue(obj, defVal);
                }

                foreach (var item in Properties)
                {
                    item.Apply(defVal);
                }
            }
            else
            {
                // Writes the stored value straight onto the object, without revalidating it.
                propertyInfo.SetValue(obj, Value);
            }
        }

        public void Load(object obj)
        {
            PropertyInfo propertyInfo = null;
            // The object is inspected only for settings that are not persisted; registry-backed
            // settings ignore it.
            if (DontSaveToRegistry && obj != null)
            {
                propertyInfo = obj.GetType().GetProperty(PropertyName);
            }

            if (Properties != null && Properties.Any())
            {
                // For registry-backed groups the children receive null, which is fine because they
                // read from the registry rather than from the object.
                object defVal = propertyInfo != null ? propertyInfo.GetValue(obj) : null;
                if (defVal == null && DontSaveToRegistry)
                {
                    defVal = Activator.CreateInstance(PropertyType);
                    propertyInfo.SetValue(obj, defVal);
                }
                foreach (var item in Properties)
                {
                    item.Load(defVal);
                }
                return;
            }
            // A missing or invalid value, whether from the object or from the registry, is
            // replaced with DefaultValue. DefaultValue itself is not checked.
            _value = DontSaveToRegistry ? propertyInfo.GetValue(obj) : GetValueFromRegistry();
            if (_value == null)
            {
                _value = DefaultValue;
            }

            if (!IsValueInDomain(_value))
            {
                _value = DefaultValue;
            }
        }

        private object GetValueFromRegistry()
        {
            if (DontSaveToRegistry)
            {
                return null;
            }

            // Opens HKEY_CURRENT_USER under ToolRegistryKey read-only; a missing key yields null,
            // which ReadRegistryValue treats as no value.
            using (var mainRegistryKey = Registry.CurrentUser.OpenSubKey(ToolRegistryKey))
            {
                try
                {
                    RegistryValueEntry value = null;

                    try
                    {
                        value = ReadRegistryValue(mainRegistryKey, RegistryKey);
                        if (value == null && !ReferenceEquals(mainRegistryKey, null))
                        {
                            // Uses the parent path of the opened key, keeping the trailing
                            // separator, then drops the "HKEY_CURRENT_USER" root name and the
                            // separator after it, so the same parent path can be opened under
                            // HKEY_LOCAL_MACHINE as a machine-wide default.
                            var productRegistryKey = mainRegistryKey.Name.Substring(0, mainRegistryKey.Name.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                            productRegistryKey = productRegistryKey.Substring(Registry.CurrentUser.Name.Length + 1);
                            using (var machineRegistryKey = Registry.LocalMachine.OpenSubKey(productRegistryKey))
                            {
                                value = ReadRegistryValue(machineRegistryKey, RegistryKey);
                            }
                        }
                    }
                    catch { }
                    if (value == null)
                    {
                        return null;
                    }
                    // Raw registry data goes through the type's converter when one exists; other
                    // types are returned exactly as the registry gave them.
                    var converter = CreateConverter(PropertyType);
                    if (value.Value != null && converter != null)
                    {
                        return converter.ConvertToObject(value);
                    }
                    return value.Value;
                }
                finally
                {
                    if (!ReferenceEquals(mainRegistryKey, null))
                    {
                        mainRegistryKey.Dispose();
                    }
                }
            }
        }

        private bool SaveValueToRegistry(object value)
        {
            // Without both key names and a type there is nowhere to write, so the setter will
            // reject the value.
            if (string.IsNullOrEmpty(ToolRegistryKey) || string.IsNullOrEmpty(RegistryKey) || PropertyType == null)
            {
                return false;
            }
            try
            {
                var converter = CreateConverter(PropertyType);
                // Registry.SetValue takes a full path that starts with the hive's root name, so
                // the current-user root is prepended.
                var registryKeyPath = Path.Combine(Registry.CurrentUser.Name, ToolRegistryKey);

                if (converter != null)
                {
                    // A converter that returns no entry writes nothing but still counts as
                    // success.
                    var registryValue = converter.ConvertToValue(value);
                    if (registryValue != null)
                    {
                        Registry.SetValue(registryKeyPath, RegistryKey, registryValue.Value, registryValue.ValueKind);
                    }
                }
                else if (value != null)
                {
                    // Without a converter the registry infers the value kind from the object's
                    // type.
                    Registry.SetValue(registryKeyPath, RegistryKey, value);
                }
                else
                {
                    return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Maps a property type to its registry converter; nullable int and double share the plain
        /// converters, and any type not listed returns null so raw values are used.
        /// </summary>
        private static IValueConverter2 CreateConverter(Type type)
        {
            if (type == typeof(bool))
            {
                return new BoolConverter();
            }

            if (type == typeof(int) || type == typeof(int?))
            {
                return new IntConverter();
            }

            if (type == typeof(double) || type == typeof(double?))
            {
                return new DoubleConverter2();
            }

            if (type == typeof(string))
            {
                return new StringConverter2();
            }

            if (type == typeof(Color))
            {
                return new Internal.ColorConverter();
            }

            if (type.IsEnum)
            {
                return new EnumConverter2(type);
            }

            if (type == typeof(CultureInfo))
            {
                return new CultureConverter();
            }

            if (type == typeof(ISpatialReference))
            {
                return new SpatialReferenceConverter();
            }

            return null;
        }

        /// <summary>
        /// Returns the value and its registry kind together, or null when the key is absent, the
        /// name is empty, the value does not exist, or reading throws.
        /// </summary>
        private static RegistryValueEntry ReadRegistryValue(RegistryKey registryKey, string valueName)
        {
            if (!ReferenceEquals(registryKey, null) && !string.IsNullOrEmpty(valueName))
            {
                try
                {
                    var registryValue = registryKey.GetValue(valueName);
                    if (registryValue != null)
                    {
                        var entry = new RegistryValueEntry();
                        entry.Value = registryValue;
                        entry.ValueKind = registryKey.GetValueKind(valueName);
                        return entry;
                    }
                }
                catch { }
            }

            return null;
        }
    }
}
