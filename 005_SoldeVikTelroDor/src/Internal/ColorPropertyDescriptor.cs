/*
 * Describes a Color value that is stored in the descriptor itself rather than on the component,
 * and replaces each newly set color with the known color that matches it. SetValue skips unchanged
 * input; otherwise it stores the result of ToKnownColor and raises the base change notification.
 * ShouldSerializeValue compares the stored color with the DefaultValueAttribute, if there is one.
 */
namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Property descriptor for properties of type <see cref="System.Drawing.Color"/>.
/// A color whose ARGB value matches a known color is stored as that known color.
/// </summary>
internal sealed class ColorPropertyDescriptor : ValueDescriptor<System.Drawing.Color>
{
    public ColorPropertyDescriptor(string name, System.Attribute[] attributes) : base(name, attributes)
    {
    }

    public ColorPropertyDescriptor(string name, System.Drawing.Color value, System.Attribute[] attributes) : base(name, value, attributes)
    {
    }

    public ColorPropertyDescriptor(System.ComponentModel.PropertyDescriptor descriptor) : base(descriptor)
    {
    }

    public ColorPropertyDescriptor(System.ComponentModel.PropertyDescriptor descriptor, System.Drawing.Color value) : base(descriptor, value)
    {
    }

    public override System.Type ComponentType
    {
        get
        {
            return typeof(ColorPropertyDescriptor);
        }
    }

    public override void SetValue(object component, object value)
    {
        // Color equality also compares the name and known-color state, so an unnamed color with
        // the same ARGB as a known one is not equal to it and still gets normalized.
        if (this.Value == (System.Drawing.Color)value)
        {
            return;
        }
        this.Value = this.ToKnownColor((System.Drawing.Color)value);
        this.OnValueChanged(component, new System.ComponentModel.PropertyChangedEventArgs(this.Name));
    }

    public override bool ShouldSerializeValue(object component)
    {
        System.ComponentModel.DefaultValueAttribute defaultValue = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<System.ComponentModel.DefaultValueAttribute>(this.Attributes));
        // Without a DefaultValueAttribute the value is never serialized.
        if (defaultValue == null)
        {
            return false;
        }
        return this.Value != (System.Drawing.Color)defaultValue.Value;
    }

    private System.Drawing.Color ToKnownColor(System.Drawing.Color color)
    {
        // Scans every KnownColor in enum order and returns the first one whose ARGB matches; a
        // color with no match is returned unchanged.
        foreach (System.Drawing.KnownColor knownColorValue in System.Enum.GetValues(typeof(System.Drawing.KnownColor)))
        {
            System.Drawing.Color knownColor = System.Drawing.Color.FromKnownColor(knownColorValue);
            if (color.ToArgb() == knownColor.ToArgb())
            {
                return knownColor;
            }
        }
        return color;
    }
}
