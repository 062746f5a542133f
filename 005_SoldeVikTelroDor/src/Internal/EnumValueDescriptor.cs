/*
 * Describes an enum value stored in the descriptor, with a converter chosen from an optional set
 * of display names or an optional list of allowed values. Each constructor sets at most one of the
 * two. The Converter getter prefers a non-empty name dictionary, then a non-empty allowed list,
 * and otherwise falls back to EnumDescriptionConverter. SetValue and ShouldSerializeValue both
 * compare through boxed Equals, against the input and against the DefaultValueAttribute.
 */
namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Property descriptor for properties of type 'enum'.
/// </summary>
internal sealed class EnumValueDescriptor<T0> : ValueDescriptor<T0> where T0 : struct, System.IConvertible
{
    private readonly System.Collections.Generic.ICollection<T0> allowedValues;
    private readonly System.Collections.Generic.IDictionary<T0, string> valueNames;

    /// <summary>
    /// Runs once per closed generic type; a non-enum T0 makes it throw, which surfaces as a
    /// TypeInitializationException on first use of that type.
    /// </summary>
    static EnumValueDescriptor()
    {
        if (!typeof(T0).IsEnum)
        {
            throw new System.ArgumentException(StringResourceDecoder.Decrypt("", 58243));
        }
    }

    public EnumValueDescriptor(string name, T0 value, System.Attribute[] attributes) : base(name, value, attributes)
    {
    }

    public EnumValueDescriptor(System.ComponentModel.PropertyDescriptor descriptor) : base(descriptor)
    {
    }

    public EnumValueDescriptor(System.ComponentModel.PropertyDescriptor descriptor, T0 value) : base(descriptor, value)
    {
    }

    public EnumValueDescriptor(string name, T0 value, System.Attribute[] attributes, System.Collections.Generic.ICollection<T0> allowedValues) : base(name, value, attributes)
    {
        this.allowedValues = allowedValues;
    }

    public EnumValueDescriptor(System.ComponentModel.PropertyDescriptor descriptor, System.Collections.Generic.ICollection<T0> allowedValues) : base(descriptor)
    {
        this.allowedValues = allowedValues;
    }

    public EnumValueDescriptor(System.ComponentModel.PropertyDescriptor descriptor, T0 value, System.Collections.Generic.ICollection<T0> allowedValues) : base(descriptor, value)
    {
        this.allowedValues = allowedValues;
    }

    public EnumValueDescriptor(string name, T0 value, System.Attribute[] attributes, System.Collections.Generic.IDictionary<T0, string> valueNames) : base(name, value, attributes)
    {
        this.valueNames = valueNames;
    }

    public EnumValueDescriptor(System.ComponentModel.PropertyDescriptor descriptor, System.Collections.Generic.IDictionary<T0, string> valueNames) : base(descriptor)
    {
        this.valueNames = valueNames;
    }

    public EnumValueDescriptor(System.ComponentModel.PropertyDescriptor descriptor, T0 value, System.Collections.Generic.IDictionary<T0, string> valueNames) : base(descriptor, value)
    {
        this.valueNames = valueNames;
    }

    public override System.Type ComponentType
    {
        get
        {
            return typeof(EnumValueDescriptor<T0>);
        }
    }

    public override void SetValue(object component, object value)
    {
        T0 current = this.Value;
        // Enum Equals against an object is true only for a boxed value of the same enum type and
        // value, so equal input returns without notifying.
        if (current.Equals(value))
        {
            return;
        }
        this.Value = (T0)value;
        this.OnValueChanged(component, new System.ComponentModel.PropertyChangedEventArgs(this.Name));
    }

    public override bool ShouldSerializeValue(object component)
    {
        // Without a DefaultValueAttribute the value is never serialized.
        System.ComponentModel.DefaultValueAttribute defaultValue = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<System.ComponentModel.DefaultValueAttribute>(this.Attributes));
        if (defaultValue == null)
        {
            return false;
        }
        var value = this.Value;
        // This is equal only when the attribute holds a boxed T0 with the same value; an integer
        // default with the same number does not match.
        return !value.Equals(defaultValue.Value);
    }

    public override System.ComponentModel.TypeConverter Converter
    {
        get
        {
            // Example: built with a one-entry name dictionary, this returns
            // DictionaryValuesConverter; with an empty dictionary and no allowed list, it returns
            // EnumDescriptionConverter. A new converter is built on each access.
            if (this.valueNames != null && this.valueNames.Count > 0)
            {
                return new DictionaryValuesConverter<T0>(typeof(T0), this.valueNames);
            }
            if (this.allowedValues != null && this.allowedValues.Count > 0)
            {
                return new CollectionValuesConverter<T0>(typeof(T0), this.allowedValues);
            }
            return new EnumDescriptionConverter(typeof(T0));
        }
    }
}
