/*
 * Stores one typed value in the descriptor itself instead of reading it from a component, and lets
 * DefaultValueAttribute and ReadOnlyAttribute drive reset, serialization and read-only state.
 * Construction first seeds Value from a DefaultValueAttribute, then the value overloads overwrite
 * it. SetValue and ResetValue both end in the base change notification unless the value is
 * unchanged. Derived descriptors override SetValue, ShouldSerializeValue and Converter for their
 * types.
 */
namespace SoldeVik.TelroDor.Internal;

internal partial class ValueDescriptor<T0> : System.ComponentModel.PropertyDescriptor
{
    private T0 currentValue;

    protected T0 Value
    {
        get
        {
            return this.currentValue;
        }
        set
        {
            this.currentValue = value;
        }
    }

    public ValueDescriptor(string name, System.Attribute[] attributes) : base(name, attributes)
    {
        // Because of this seeding, a descriptor built without a value starts at its declared
        // default; the attribute's value must be castable to T0.
        System.ComponentModel.DefaultValueAttribute defaultValue = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<System.ComponentModel.DefaultValueAttribute>((System.Collections.IEnumerable)attributes));
        if (defaultValue != null)
        {
            this.Value = (T0)defaultValue.Value;
        }
    }

    public ValueDescriptor(string name, T0 value, System.Attribute[] attributes) : this(name, attributes)
    {
        this.Value = value;
    }

    /// <summary>
    /// Copies the source descriptor's name and attributes, not its value.
    /// </summary>
    public ValueDescriptor(System.ComponentModel.PropertyDescriptor descriptor) : this(descriptor.Name, System.Linq.Enumerable.ToArray<System.Attribute>(System.Linq.Enumerable.OfType<System.Attribute>((System.Collections.IEnumerable)descriptor.Attributes)))
    {
    }

    public ValueDescriptor(System.ComponentModel.PropertyDescriptor descriptor, T0 value) : this(descriptor.Name, value, System.Linq.Enumerable.ToArray<System.Attribute>(System.Linq.Enumerable.OfType<System.Attribute>((System.Collections.IEnumerable)descriptor.Attributes)))
    {
    }

    public override bool CanResetValue(object component)
    {
        return System.Linq.Enumerable.Any(System.Linq.Enumerable.OfType<System.ComponentModel.DefaultValueAttribute>(this.Attributes));
    }

    public override System.Type ComponentType
    {
        get
        {
            return typeof(ValueDescriptor<T0>);
        }
    }

    /// <summary>
    /// The component argument is ignored, so each descriptor instance holds exactly one value.
    /// </summary>
    public override object GetValue(object component)
    {
        return this.Value;
    }

    public override bool IsReadOnly
    {
        get
        {
            System.ComponentModel.ReadOnlyAttribute readOnly = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<System.ComponentModel.ReadOnlyAttribute>(this.Attributes));
            if (readOnly == null)
            {
                return false;
            }
            return readOnly.IsReadOnly;
        }
    }

    public override System.Type PropertyType
    {
        get
        {
            return typeof(T0);
        }
    }

    public override void ResetValue(object component)
    {
        System.ComponentModel.DefaultValueAttribute defaultValue = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<System.ComponentModel.DefaultValueAttribute>(this.Attributes));
        if (defaultValue != null)
        {
            // Going through SetValue applies a derived type's checks, such as normalization or
            // rejection, and its change notification.
            this.SetValue(component, defaultValue.Value);
        }
    }

    public override bool ShouldSerializeValue(object component)
    {
        System.ComponentModel.DefaultValueAttribute defaultValue = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<System.ComponentModel.DefaultValueAttribute>(this.Attributes));
        return defaultValue != null && !object.Equals(this.Value, defaultValue.Value);
    }

    public override void SetValue(object component, object value)
    {
        // The cast comes first, so input that is not a T0 throws before any comparison.
        if (object.Equals(this.Value, (T0)value))
        {
            return;
        }
        this.Value = (T0)value;
        // OnValueChanged invokes the handlers registered through AddValueChanged for this
        // component.
        this.OnValueChanged(component, new System.ComponentModel.PropertyChangedEventArgs(this.Name));
    }
}
