/*
 * Holds a checkbox value as a bool and copies it into the parameter's stored text each time it is
 * set. Each assignment also raises change notifications for the value, its display text and its
 * text form. Text input goes through SetAsText, which ignores blank input and leaves the value
 * unchanged when the text is not a boolean.
 */
using System;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A parameter representing a checkbox.
/// </summary>
public sealed class BooleanParameter : ToolParameter2, IBooleanParameter, IParameter, IParameterEvents, IDisposable
{
	private bool _value;

	public BooleanParameter(string name, string displayName, ParameterType parameterType = ParameterType.Optional, ParameterDirection direction = ParameterDirection.Input)
		: base(name, displayName, parameterType, direction)
	{
	}

	/// <inheritdoc />
	public override string DisplayValue
	{
		get
		{
			if (!Value)
			{
				return SingletonHolder25711.GetText();
			}
			return SingletonHolder25611.GetText();
		}
	}

	/// <summary>
	/// The current value of this parameter, given as a <see cref="T:System.Boolean" />.
	/// </summary>
	public bool Value
	{
		get
		{
			return _value;
		}
		set
		{
			// There is no equality check, so assigning the same value again still rewrites the
			// text and raises all three notifications.
			_value = value;
			DatasetWriter.SetValueText(this, NameFormatter.Format(value.ToString()));
			ChangeNotifier2.RaisePropertyChanged(this, PropertyNames2.ValueProperty.Value);
			ChangeNotifier2.RaisePropertyChanged(this, PropertyNames2.Parameter.DisplayValue);
			ChangeNotifier2.RaisePropertyChanged(this, PropertyNames2.Parameter.ValueAsText);
		}
	}

	public override Task SetAsText(string toBeSet)
	{
		if (SingletonHolder2215.IsBlank(toBeSet))
		{
			return Slot047.GetCompletedTask();
		}
		// bool.TryParse accepts only True or False, in any letter case, so input such as "yes" or
		// "1" leaves Value unchanged while the returned task still completes.
		if (bool.TryParse(toBeSet, out var parsed))
		{
			Value = parsed;
		}
		return Slot047.GetCompletedTask();
	}
}
