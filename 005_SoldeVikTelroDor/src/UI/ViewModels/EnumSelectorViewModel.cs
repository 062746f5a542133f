/*
 * View models for a selector bound to one enum-valued parameter. The abstract base hands that
 * parameter to the page base and exposes label, tooltip and watermark text that fall back to the
 * parameter's own values when no override is set. The generic subclass listens to the parameter's
 * property-changed and validated events and turns them into notifications for Enabled, Value and
 * Items, and into validation messages for Complete. Items wraps each allowed enum value for
 * display.
 */
using System;
using System.Collections;
using System.Linq;
using System.Linq.Expressions;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.ViewModels;

public abstract class EnumSelectorViewModel : ParameterPageViewModel
{
    private string _label;
    private string _tooltip;
    private string _watermark;
    private bool _showLabel = true;
    private bool _showItemsToolTip = true;

    /// <summary>
    /// The single parameter is wrapped in a one-element array because the base takes a collection
    /// of parameters.
    /// </summary>
    public EnumSelectorViewModel(IParameter enumValueParam)
        : base(new [] { enumValueParam })
    { }

    public bool Enabled
    {
        get { return PrimaryParam.Enabled; }
    }
    
    public bool ShowLabel
    {
        get { return _showLabel; }
        set { SetProperty(ref _showLabel, value); }
    }

    public string Label
    {
        get { return string.IsNullOrWhiteSpace(_label) ? PrimaryParam.DisplayName : _label; }
        set { SetProperty(ref _label, value); }
    }

    public string Tooltip
    {
        get { return string.IsNullOrWhiteSpace(_tooltip) ? PrimaryParam.Tooltip : _tooltip; }
        set { SetProperty(ref _tooltip, value); }
    }

    public string Watermark
    {
        // With no watermark set and a parameter that is not a ToolParameter2, the result is null.
        get { return string.IsNullOrWhiteSpace(_watermark) ? (PrimaryParam as ToolParameter2)?.Hint : _watermark; }
        set { SetProperty(ref _watermark, value); }
    }

    public bool ShowItemsToolTip
    {
        get { return _showItemsToolTip; }
        set { SetProperty(ref _showItemsToolTip, value); }
    }

    public virtual IEnumerable Items { get; }
    /// <summary>
    /// This is a plain stored object. The generic subclass declares its own Value that reads the
    /// parameter, so code holding a base-typed reference sees this property instead.
    /// </summary>
    public object Value { get; set; }
}

public class EnumSelectorViewModel<TEnum> : EnumSelectorViewModel
    where TEnum : struct, Enum
{
    private readonly string _valuesParameterPropertyName;

    private readonly EnumValueParameter<TEnum> _parameter;

    public EnumSelectorViewModel(EnumValueParameter<TEnum> parameter) : base(parameter)
    {
        // These lines build the expression p => p.Values so the helper can return the Values
        // property name. The handler compares incoming change names against it.
        ParameterExpression valuesParameterExpression = Expression.Parameter(typeof(EnumValueParameter<TEnum>), nameof(EnumValueParameter<TEnum>));
        _valuesParameterPropertyName = ReflectionNameHelper.GetMemberNameWithArg(Expression.Lambda<Func<EnumValueParameter<TEnum>, TEnum[]>>(
            Expression.Property(valuesParameterExpression, typeof(EnumValueParameter<TEnum>).GetMethod("get_Values", Type.EmptyTypes)!), valuesParameterExpression));

        _parameter = parameter ?? throw new ArgumentNullException(nameof(parameter));
        _parameter.PropertyChanged += ParameterPropertyChanged;
        _parameter.Validated += _parameter_Validated;
    }

    private void _parameter_Validated(IParameter parameter, IMessageLog validationResult)
    {
        // Validation messages are attached under the Complete property.
        SetMessages(nameof(Complete), validationResult, true);
    }

    /// <summary>
    /// Each recognised property name raises exactly one notification. Any other name is ignored.
    /// </summary>
    private void ParameterPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == PropertyNames2.Parameter.Enabled)
        {
            OnPropertyChanged(nameof(Enabled));
            return;
        }
        
        if (e.PropertyName == PropertyNames2.Parameter.ValueAsText)
        {
            OnPropertyChanged(nameof(Value));
            return;
        }
        
        if (e.PropertyName == _valuesParameterPropertyName)
        {
            OnPropertyChanged(nameof(Items));
        }
    }

    public override bool Complete
    {
        get
        {
            // Because && binds tighter than ||, this reads as (Optional && IsNullable) || not
            // empty. For example, an empty optional parameter with IsNullable true is complete,
            // but the same parameter with IsNullable false is not.
            return base.Complete
                                 && (_parameter.Kind == ParameterType.Optional && IsNullable || !_parameter.IsEmpty2);
        }
    }

    /// <summary>Whether the page is complete without a value when its parameter is optional.</summary>
    public bool IsNullable { get; set; } = true;

    public bool IsDirty { get; set; }

    /// <summary>
    /// The selection is rebuilt on every read, so it reflects the parameter's current Values.
    /// </summary>
    public override IEnumerable Items => _parameter.Values.Select(x => EnumUIItemHelper.Wrap(x));

    public TEnum Value
    {
        get { return _parameter.Value; }
        set
        {
            if (!typeof(TEnum).IsInstanceOfType(value))
            {
                throw new InvalidCastException($"Argument is not the expected [{nameof(TEnum)}] value. Expected:[{typeof(TEnum)}] Actual:[{value.GetType()}]");
            }
            
            // Reassigning an equal value returns early and raises no change notifications.
            if (Equals(Value, value))
            {
                return;
            }

            OnPropertyChanging();
            _parameter.Value = value;
            OnPropertyChanged();
        }
    }
}
