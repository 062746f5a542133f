namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Overriden the property descriptor type so we can apply a custom (simpler)
/// type converter which supports converting from string.
/// </summary>
internal sealed class CultureInfoPropertyDescriptor : ValueDescriptor<System.Globalization.CultureInfo>
{
    public CultureInfoPropertyDescriptor(string name, System.Globalization.CultureInfo value, System.Attribute[] attributes) : base(name, value, attributes)
    {
    }

    public CultureInfoPropertyDescriptor(System.ComponentModel.PropertyDescriptor descriptor) : base(descriptor)
    {
    }

    public CultureInfoPropertyDescriptor(System.ComponentModel.PropertyDescriptor descriptor, System.Globalization.CultureInfo value) : base(descriptor, value)
    {
    }

    public override System.ComponentModel.TypeConverter Converter
    {
        get
        {
            return new System.ComponentModel.CultureInfoConverter();
        }
    }
}
