/*
 * A property descriptor that keeps its own typed value instead of reading one from a component, so
 * an editor can show and change a value the descriptor holds itself. The value starts from the
 * DefaultValue attribute and can be overridden at construction. SetValue changes it and raises the
 * change event only when the new value differs. ResetValue returns to the default by the same
 * path.
 */
using System;
using System.Linq;
using System.ComponentModel;

namespace SoldeVik.TelroDor.Configurator.PropertyDescriptors
{
    public class CustomPropertyDescriptor<T>: PropertyDescriptor
    {
        //hold type-safe value
        private T _value;

        //protected type-safe value property
        protected T Value
        {
            get { return _value; }
            set { _value = value; }
        }
        
        //constructors
        //default value
        public CustomPropertyDescriptor(String name, Attribute[] attrs):base(name, attrs)
        {
            //use the attribute as the default
            var am = attrs.OfType<DefaultValueAttribute>().FirstOrDefault();
            if(am != null)
            {
                // The attribute's value must be of type T, and for a boxed value type exactly T
                // (DefaultValue(10) with T long throws), or the cast fails. Without the attribute,
                // Value stays default(T).
                Value = (T)am.Value;
            }
        }

        //custom value
        public CustomPropertyDescriptor(String name, T value, Attribute[] attrs):this(name, attrs)
        {
            // this(name, attrs) runs first and sets the default, then the given value replaces it.
            Value = value;
        }

        //wrap existing descriptor
        public CustomPropertyDescriptor(PropertyDescriptor propertyDescriptor):
            this(propertyDescriptor.Name, propertyDescriptor.Attributes.OfType<Attribute>().ToArray())
        { }

        //override existing descriptor
        public CustomPropertyDescriptor(PropertyDescriptor propertyDescriptor, T value):this(propertyDescriptor.Name, value, propertyDescriptor.Attributes.OfType<Attribute>().ToArray()) { }

        public override bool CanResetValue(object component)
        {
            // Reset is offered whenever a DefaultValue attribute exists, even if the value already
            // equals it; ResetValue then goes through SetValue and raises no event.
            return Attributes.OfType<DefaultValueAttribute>().Any();
        }

        public override Type ComponentType
        {
            get { return typeof(CustomPropertyDescriptor<T>); }
        }

        /// <summary>
        /// Returns the stored value; the component argument is not read.
        /// </summary>
        public override object GetValue(object component)
        {
            return Value;
        }

        public override bool IsReadOnly
        {
            get
            {
                var am = Attributes.OfType<ReadOnlyAttribute>().FirstOrDefault();
                return am != null && am.IsReadOnly;
            }
        }

        public override Type PropertyType
        {
            get { return typeof(T); }
        }

        public override void ResetValue(object component)
        {
            var am = Attributes.OfType<DefaultValueAttribute>().FirstOrDefault();
            if (am != null)
            {
                SetValue(component, am.Value);
            }
        }

        public override bool ShouldSerializeValue(object component)
        {
            return !Attributes.OfType<DefaultValueAttribute>().Any(am => Equals(am.Value, Value));
        }

        public override void SetValue(object component, object value)
        {
            // Static object.Equals compares old and new, so setting true over true raises no
            // ValueChanged.
            if (!Equals(Value, (T)value))
            {
                Value = (T)value;
                OnValueChanged(component, new PropertyChangedEventArgs(Name));
            }
        }
    }
}
