/*
 * Type converters that turn enum and integer values into display strings and back.
 * EnumDescriptionConverter shows an enum member's DescriptionAttribute text, or its name when
 * there is none, and parses either form back. The two generic subclasses add a fixed list of
 * standard values: one from a given collection, the other from a dictionary that also supplies the
 * display text. EmptyExpandableConverter shows blank text. Int32LookupConverter builds an
 * index-to-message table once in its constructor from a list returned by a method found through
 * reflection, then converts through that table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Resources = SoldeVik.TelroDor.Properties.Resources;

namespace SoldeVik.TelroDor.Internal
{
    internal class EnumDescriptionConverter : System.ComponentModel.EnumConverter
    {
        /// <summary>
        /// Used to read the enum's fields and their DescriptionAttribute through reflection.
        /// </summary>
        private readonly Type enumType;

        public EnumDescriptionConverter(Type type)
            : base(type)
        {
            if (type is null)
            {
                throw new ArgumentNullException(nameof(type));
            }

            enumType = type;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return destType == typeof(string) || base.CanConvertTo(context, destType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(string) && value != null)
            {
                // The cast throws InvalidCastException when value is not an enum. A member marked
                // [Description("Open file")] yields "Open file", and a member without the
                // attribute yields its name.
                var enumValue = (Enum)value;

                // find out if there's a description on the enum field
                if (enumType.GetField(enumValue.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false) is DescriptionAttribute[] attr && attr.Length > 0)
                {
                    // return the description now
                    return attr[0].Description;
                }

                return enumValue.ToString();
            }

            // Non-string targets and null values are handled by EnumConverter.
            return base.ConvertTo(context, culture, value, destType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return srcType == typeof(string) || base.CanConvertFrom(context, srcType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string stringValue)
            {
                try
                {
                    // Fields without a DescriptionAttribute are skipped. When two members share a
                    // description, the first field returned wins.
                    var fi = enumType.GetFields();

                    for (var i = 0; i < fi.Length; i++)
                    {
                        if (!(fi[i].GetCustomAttributes(typeof(DescriptionAttribute), false) is DescriptionAttribute[] attrs) || attrs.Length <= 0 || stringValue != attrs[0].Description)
                        {
                            continue;
                        }

                        return Enum.Parse(enumType, fi[i].Name);
                    }

                    // With no matching description, the text is parsed as a member name;
                    // Enum.Parse also accepts numeric text and comma-separated names.
                    return Enum.Parse(enumType, stringValue);
                }
                catch (Exception ex)
                {
                    // Any failure, such as an unknown name, surfaces as FormatException with the
                    // original exception kept as inner.
                    throw new FormatException($"The string '{stringValue}' can not converted to a '{nameof(EnumConverter)}' value.", ex);
                }
            }

            return base.ConvertFrom(context, culture, value);
        }
    }

    internal sealed class CollectionValuesConverter<T> : EnumDescriptionConverter
        where T : struct, IConvertible
    {
        static CollectionValuesConverter()
        {
            // Runs once per closed T, so using a non-enum T fails on first use with a
            // TypeInitializationException wrapping this error.
            if (!typeof(T).IsEnum)
            {
                throw new InvalidOperationException($"Type {typeof(T).FullName} is not static enum type.");
            }
        }

        private readonly ICollection<T> values;

        public CollectionValuesConverter(Type type, ICollection<T> values)
            : base(type)
        {
            if (values is null)
            {
                throw new ArgumentNullException(nameof(values));
            }

            this.values = values;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // A collection that already implements non-generic ICollection, such as List<T> or an
            // array, is passed through; anything else is copied to an array.
            var standardValues = values as ICollection ?? values.ToArray();
            return new StandardValuesCollection(standardValues);
        }
    }

    internal sealed class DictionaryValuesConverter<T> : EnumDescriptionConverter
        where T : struct, IConvertible
    {
        static DictionaryValuesConverter()
        {
            if (!typeof(T).IsEnum)
            {
                throw new InvalidOperationException($"Type {typeof(T).FullName} is not static enum type.");
            }
        }

        /// <summary>
        /// Keys are the offered standard values and values are their display texts.
        /// </summary>
        private readonly IDictionary<T, string> enumValueNames;

        public DictionaryValuesConverter(Type type, IDictionary<T, string> enumValueNames)
            : base(type)
        {
            if (enumValueNames is null)
            {
                throw new ArgumentNullException(nameof(enumValueNames));
            }

            this.enumValueNames = enumValueNames;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(enumValueNames.Keys.ToArray());
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            // Dictionary names are used only when a context is supplied. Without one, conversion
            // falls back to the description or member name.
            if (destType != typeof(string) || value is null || context is null)
            {
                return base.ConvertTo(context, culture, value, destType);
            }

            // A value missing from the dictionary also falls back to its description or name.
            return enumValueNames.TryGetValue((T)value, out var name) ? name : base.ConvertTo(context, culture, value, destType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (!(value is string stringValue))
            {
                return base.ConvertFrom(context, culture, value);
            }

            try
            {
                // The match is exact and the first entry in enumeration order wins. Unlike the
                // base converter, no member name or description is accepted here, and a miss
                // throws from First and is rethrown as FormatException.
                var enumValue = enumValueNames.First(x => stringValue == x.Value);
                return enumValue.Key;
            }
            catch (Exception ex)
            {
                throw new FormatException($"The string '{value}' can not converted to a '{nameof(EnumConverter)}' value.", ex);
            }
        }
    }

    /// <summary>
    /// Shows an empty string for every value and target type and refuses conversion from any type.
    /// Expanding child properties still comes from ExpandableObjectConverter.
    /// </summary>
    internal sealed class EmptyExpandableConverter : System.ComponentModel.ExpandableObjectConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return false;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return string.Empty;
        }
    }

    internal sealed class Int32LookupConverter : System.ComponentModel.Int32Converter
    {
        private readonly Dictionary<int, string> _values;

        public Int32LookupConverter()
        {
            // Each lookup step below throws InvalidOperationException with its own resource
            // message when it finds nothing.
            var typeFullName = InstanceHolder0529.crni(SingletonHolder0444.cnjf(Slot217.coys()));
            if (string.IsNullOrEmpty(typeFullName))
            {
                throw new InvalidOperationException(Resources.X3PT_EX_Messages_UndefinedTypeFullName);
            }

            var rqAssembly = System.Reflection.Assembly.Load(Slot153.cotu(typeFullName, StringResourceDecoder.Decrypt(string.Empty, 61898)));
            if (rqAssembly is null)
            {
                throw new InvalidOperationException(Resources.X3PT_EX_Messages_UndefinedRqAssembly);
            }

            var type = rqAssembly.GetType(StringResourceDecoder.Decrypt(string.Empty, 62706));
            if (type is null)
            {
                throw new InvalidOperationException(Resources.X3PT_EX_Messages_UndefinedRqType);
            }

            // Only a public static method is accepted, and it is invoked with no arguments.
            var methodInfo = type.GetMethod("GetRq2ErrorMessage", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            if (methodInfo is null)
            {
                throw new InvalidOperationException(Resources.X3PT_EX_Messages_UndefinedRqMethod);
            }

            // The table exists before the call, so a result that is not a List<string> leaves an
            // empty table rather than a null one.
            _values = new Dictionary<int, string>();

            if (methodInfo.Invoke(null, null) is not List<string> errorMessages)
            {
                return;
            }

            for (var i = 0; i < errorMessages.Count; i++)
            {
                // Keys are list positions: a list of two messages gives keys 0 and 1. Each message
                // passes through cuhw before it is stored.
                _values[i] = InstanceHolder4747.cuhw(errorMessages[i]);
            }
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive: only the table's keys are offered, not arbitrary integers.
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The offered values are the integer keys; their text comes from ConvertTo.
            return new StandardValuesCollection(_values.Select(x => x.Key).ToArray());
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return destType == typeof(string) || base.CanConvertTo(context, destType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (destType != typeof(string) || value is null)
            {
                return base.ConvertTo(context, culture, value, destType);
            }

            // Going through ToString lets both an int and numeric text be looked up. With entries
            // 0 and 1, a value of 1 gives the second message, 7 gives "7", and non-numeric text is
            // returned unchanged.
            var stringValue = value.ToString();

            if (!int.TryParse(stringValue, out var intValue))
            {
                return stringValue;
            }

            return _values.ContainsKey(intValue) ? _values[intValue] : stringValue;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return srcType == typeof(string) || base.CanConvertFrom(context, srcType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string valueText)
            {
                try
                {
                    // Needs an exact, case-sensitive match on the message text; the first entry in
                    // enumeration order wins, and a miss becomes FormatException.
                    var kvp = _values.First(x => valueText.Equals(x.Value));
                    return kvp.Key;
                }
                catch (Exception ex)
                {
                    throw new FormatException($"The string '{valueText}' can not converted to a '{nameof(EnumConverter)}' value.", ex);
                }
            }

            // Non-string input is parsed by Int32Converter.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
