/*
 * Describes a WrappedObjectDescriptor value whose own property descriptors appear as expandable
 * children. Only the two constructors that receive a value capture its properties, filtered by the
 * given attributes, into ChildProperties. GetChildProperties returns that snapshot, and
 * ShouldSerializeValue returns true when any child would serialize.
 */
namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Property descriptor for a wrapped object whose own properties are shown as expandable child properties.
/// </summary>
internal sealed class NestedObjectDescriptor<T0> : ValueDescriptor<WrappedObjectDescriptor<T0>> where T0 : class
{
    /// <summary>
    /// Stays null when built without a value, and SetValue does not replace it, so the children
    /// reflect the value given at construction.
    /// </summary>
    private System.ComponentModel.PropertyDescriptorCollection childProperties;

    protected System.ComponentModel.PropertyDescriptorCollection ChildProperties
    {
        get { return this.childProperties; }
        private set { this.childProperties = value; }
    }

    public NestedObjectDescriptor(string name, System.Attribute[] attributes) : base(name, attributes)
    {
    }

    public NestedObjectDescriptor(string name, WrappedObjectDescriptor<T0> value, System.Attribute[] attributes) : base(name, value, attributes)
    {
        this.ChildProperties = value.GetProperties(System.Linq.Enumerable.ToArray(attributes));
    }

    public NestedObjectDescriptor(System.ComponentModel.PropertyDescriptor descriptor) : base(descriptor)
    {
    }

    public NestedObjectDescriptor(System.ComponentModel.PropertyDescriptor descriptor, WrappedObjectDescriptor<T0> value) : base(descriptor, value)
    {
        // The descriptor's AttributeCollection is turned into an array so it can serve as the
        // filter passed to GetProperties.
        this.ChildProperties = value.GetProperties(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<System.Attribute>((System.Collections.IEnumerable)descriptor.Attributes)));
    }

    public override System.Type ComponentType
    {
        get
        {
            return typeof(NestedObjectDescriptor<T0>);
        }
    }

    public override void SetValue(object component, object value)
    {
        // A null stored value and a null input count as equal; otherwise the wrapper's own
        // equality decides.
        if (object.Equals(this.Value, value))
        {
            return;
        }
        this.Value = (WrappedObjectDescriptor<T0>)value;
        this.OnValueChanged(component, new System.ComponentModel.PropertyChangedEventArgs(this.Name));
    }

    public override bool ShouldSerializeValue(object component)
    {
        // The same component is passed to every child, and evaluation stops at the first child
        // that would serialize.
        return System.Linq.Enumerable.Any(System.Linq.Enumerable.Cast<System.ComponentModel.PropertyDescriptor>(this.ChildProperties), property => property.ShouldSerializeValue(component));
    }

    public override System.ComponentModel.PropertyDescriptorCollection GetChildProperties(object instance, System.Attribute[] filter)
    {
        var properties = this.ChildProperties;
        // An empty collection keeps callers from receiving null when no value was supplied.
        if (properties == null)
        {
            properties = new System.ComponentModel.PropertyDescriptorCollection(null);
        }
        return properties;
    }

    public override System.ComponentModel.TypeConverter Converter
    {
        get
        {
            return new System.ComponentModel.ExpandableObjectConverter();
        }
    }
}
