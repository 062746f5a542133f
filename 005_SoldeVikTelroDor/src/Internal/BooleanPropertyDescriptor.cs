/*
 * Wraps one bool value as a PropertyDescriptor whose converter is BooleanConverter. Writes go
 * through SetValue, which raises a change notification only when the value actually changes.
 * ShouldSerializeValue compares the value with a DefaultValueAttribute.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;
internal sealed class BooleanPropertyDescriptor : ValueDescriptor<bool>
{
	public override Type ComponentType => typeof(BooleanPropertyDescriptor);

	public override TypeConverter Converter
	{
		get
		{
			return new BooleanConverter();
		}
	}

	public BooleanPropertyDescriptor(string name, Attribute[] attributes)
		: base(name, attributes)
	{
	}

	public BooleanPropertyDescriptor(string name, bool defaultValue, Attribute[] attributes)
		: base(name, defaultValue, attributes)
	{
	}

	public BooleanPropertyDescriptor(PropertyDescriptor pd)
		: base(pd)
	{
	}

	public BooleanPropertyDescriptor(PropertyDescriptor pd, bool defaultValue)
		: base(pd, defaultValue)
	{
	}

	/// <summary>
	/// The incoming value must unbox to bool. Setting the value it already holds is silent: nothing
	/// is assigned and OnValueChanged does not fire.
	/// </summary>
	public override void SetValue(object component, object value)
	{
		bool value2 = Value;
		bool flag = (bool)value;
		if (value2 != flag)
		{
			base.Value = (bool)value;
			OnValueChanged(component, new PropertyChangedEventArgs(Name));
		}
	}

	/// <summary>
	/// Without a DefaultValueAttribute this returns false. Otherwise it returns true only when the
	/// value differs from that default. For example, a default of true with a value of false gives
	/// true.
	/// </summary>
	public override bool ShouldSerializeValue(object component)
	{
		DefaultValueAttribute defaultValueAttribute = base.Attributes.OfType<DefaultValueAttribute>().FirstOrDefault();
		if (defaultValueAttribute == null)
		{
			return false;
		}
		return Value != (bool)defaultValueAttribute.Value;
	}
}
