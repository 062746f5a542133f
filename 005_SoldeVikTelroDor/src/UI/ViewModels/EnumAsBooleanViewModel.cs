/*
 * Presents an enum-valued parameter as a boolean for binding: true means the parameter holds
 * TrueValue, and false writes DefaultFalseValue or another enum member. The generic view model
 * listens to the parameter's PropertyChanged and Validated events to relay notifications and
 * validation messages. Both Value and ValueAsBoolean write through to the parameter and raise
 * changing and changed notifications for both properties, since either one depends on the same
 * stored value.
 */
using System;
using System.ComponentModel;
using System.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels;

public abstract class EnumAsBooleanViewModel : EnumSelectorViewModel
{
    public EnumAsBooleanViewModel(IParameter parameter) : base(parameter)
    {
    }
}

public class EnumAsBooleanViewModel<TEnum> : EnumAsBooleanViewModel where TEnum : struct, Enum
{
    private readonly EnumValueParameter<TEnum> _parameter;
    private TEnum _trueValue;

    public EnumAsBooleanViewModel(EnumValueParameter<TEnum> parameter, TEnum trueValue, TEnum? defaultFalseValue = null) : base(parameter)
    {
        _parameter = parameter ?? throw new ArgumentNullException(nameof(parameter));
        // Unlike the TrueValue setter, the constructor stores trueValue without checking
        // Enum.IsDefined.
        _trueValue = trueValue;
        DefaultFalseValue = defaultFalseValue;
        _parameter.PropertyChanged += _enumParameter_PropertyChanged;
        _parameter.Validated += _enumParameter_Validated;
    }

    private void _enumParameter_Validated(IParameter parameter, IMessageLog validationResult)
    {
        // Validation results are attached to ValueAsBoolean, so a control bound to the boolean
        // shows them.
        SetMessages(nameof(ValueAsBoolean), validationResult, true);
    }

    private void _enumParameter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == PropertyNames2.Parameter.Enabled)
        {
            OnPropertyChanged(nameof(ValueAsBoolean));
            return;
        }

        if (e.PropertyName == PropertyNames2.Parameter.ValueAsText)
        {
            // An empty property name signals that every property may have changed.
            OnPropertyChanged(string.Empty);
        }
    }

    public TEnum TrueValue
    {
        get => _trueValue;
        set
        {
            // An undefined value, for example a cast integer with no matching member, throws
            // InvalidEnumArgumentException; Convert.ToInt32 supplies its number for the message.
            if (!Enum.IsDefined(typeof(TEnum), value))
            {
                throw new InvalidEnumArgumentException(nameof(value), Convert.ToInt32(value), typeof(TEnum));
            }

            if (!Equals(_trueValue, value))
            {
                _trueValue = value;
                OnPropertyChanged(nameof(TrueValue));
            }
        }
    }

    public TEnum? DefaultFalseValue { get; }

    /// <summary>
    /// Gets/sets the value of the EnumParameter based on whether the Value is the TrueValue (set
    /// in the constructor) or not using the DefaultFalseValue (also a member of the constructor, or
    /// the first value that isn't TrueValue)
    /// </summary>
    public bool ValueAsBoolean
    {
        // True only when the parameter value equals TrueValue exactly; any other member reads as
        // false.
        get => Equals(_parameter.Value, _trueValue);
        set
        {
            TEnum newValue;
            if (value)
            {
                newValue = _trueValue;
            }
            else
            {
                TEnum? defaultFalseValue = DefaultFalseValue;
                // Without DefaultFalseValue, the first member in Enum.GetValues order that differs
                // from TrueValue is used: for {A, B, C} with TrueValue A, false writes B. If no
                // such member exists, FirstOrDefault yields default(TEnum).
                newValue = defaultFalseValue.HasValue ? defaultFalseValue.GetValueOrDefault()
                                                      : Enum.GetValues(typeof(TEnum)).Cast<TEnum>().FirstOrDefault(x => !Equals(x, _trueValue));
            }

            // Nothing is written or raised when the parameter already holds the target value.
            if (!Equals(_parameter.Value, newValue))
            {
                OnPropertyChanging(nameof(ValueAsBoolean));
                OnPropertyChanging(nameof(Value));
                _parameter.Value = newValue;
                OnPropertyChanged(nameof(ValueAsBoolean));
                OnPropertyChanged(nameof(Value));
            }
        }
    }

    public TEnum Value
    {
        get => _parameter.Value;
        set
        {
            // Same write-through as ValueAsBoolean, so both properties refresh whichever one a
            // binding sets.
            if (!Equals(_parameter.Value, value))
            {
                OnPropertyChanging(nameof(Value));
                OnPropertyChanging(nameof(ValueAsBoolean));
                _parameter.Value = value;
                OnPropertyChanged(nameof(Value));
                OnPropertyChanged(nameof(ValueAsBoolean));
            }
        }
    }
}
