/*
 * Describes a non-negative double that is stored in the descriptor itself and converted through
 * SimpleDoubleConverter. SetValue ignores input within double.Epsilon of the stored value. It
 * rejects negative input by raising ValueChanged with a formatted message instead of storing it.
 * Any other input is stored and raises the base change notification. Subscribers through
 * IItemChangeNotifier.ChildChanged receive the same ValueChanged events.
 */
namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Overrides the property descriptor type, so we can apply a custom (simpler)
/// type converter, which handles only doubles.
/// Negative values are rejected and reported through <see cref="ValueChanged"/>.
/// </summary>
internal sealed class DoublePropertyDescriptor : ValueDescriptor<double>, IItemChangeNotifier
{
    public DoublePropertyDescriptor(string name, System.Attribute[] attributes) : base(name, attributes)
    {
    }

    public DoublePropertyDescriptor(string name, int value, System.Attribute[] attributes) : base(name, value, attributes)
    {
    }

    public DoublePropertyDescriptor(System.ComponentModel.PropertyDescriptor descriptor) : base(descriptor)
    {
    }

    public DoublePropertyDescriptor(System.ComponentModel.PropertyDescriptor descriptor, double value) : base(descriptor, value)
    {
    }

    public override System.Type ComponentType
    {
        get
        {
            return typeof(DoublePropertyDescriptor);
        }
    }

    public override void SetValue(object component, object value)
    {
        double newValue = (double)value;
        // double.Epsilon is the smallest positive double, so almost any difference counts as a
        // change; a NaN input makes the comparison false and is ignored.
        if (System.Math.Abs(this.Value - newValue) > double.Epsilon)
        {
            // Example: with 2 stored and -1 as input, the message is raised with a null exception,
            // Value stays 2 and no base change notification fires.
            if (newValue < 0d)
            {
                this.RaiseChanged(this.Name, string.Format(DescriptorMessages.NegativeValueFormat, this.DisplayName), null);
                return;
            }
            this.Value = newValue;
            this.OnValueChanged(component, new System.ComponentModel.PropertyChangedEventArgs(this.Name));
        }
    }

    public override bool ShouldSerializeValue(object component)
    {
        System.ComponentModel.DefaultValueAttribute defaultValue = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<System.ComponentModel.DefaultValueAttribute>(this.Attributes));
        if (defaultValue == null)
        {
            return false;
        }
        return System.Math.Abs(this.Value - (double)defaultValue.Value) > double.Epsilon;
    }

    public override System.ComponentModel.TypeConverter Converter
    {
        get
        {
            return new SimpleDoubleConverter();
        }
    }

    public event System.EventHandler<ErrorEventArgs> ValueChanged;

    event System.EventHandler<ErrorEventArgs> IItemChangeNotifier.ChildChanged { add => ValueChanged += value; remove => ValueChanged -= value; }

    protected void RaiseChanged(string name, string message, System.Exception exception = null)
    {
        // The handler is copied to a local so that an unsubscribe between the null check and the
        // call cannot leave it null.
        System.EventHandler<ErrorEventArgs> eventHandler = this.ValueChanged;
        if (eventHandler == null)
        {
            return;
        }
        eventHandler(this, new ErrorEventArgs(name, message, exception));
    }
}
