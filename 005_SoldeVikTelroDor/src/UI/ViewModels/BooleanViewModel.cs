using System;
using System.ComponentModel;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels;

/// <summary>
/// Represents the ParameterPageViewModel for BooleanParameter
/// </summary>
public sealed class BooleanViewModel : ParameterPageViewModel
{
    #region Fields
    private readonly IBooleanParameter _booleanParameter;
    private string _tooltip;
    #endregion Fields

    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="BooleanViewModel"/> class.
    /// </summary>
    /// <param name="booleanParameter">The boolean parameter associated with this model.</param>
    /// <exception cref="ArgumentNullException">Thrown if <paramref name="booleanParameter"/> is null.</exception>
    public BooleanViewModel(IBooleanParameter booleanParameter) : base(new IParameter[] { booleanParameter })
    {
        _booleanParameter = booleanParameter ?? throw new ArgumentNullException(nameof(booleanParameter));
        _booleanParameter.PropertyChanged += ParameterPropertyChanged;
        ((ToolParameter2)_booleanParameter).Validated += ParameterValidated;
    }
    #endregion Constructors

    #region Private and Internal Methods
    private void ParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == PropertyNames2.Parameter.Label)
            OnPropertyChanged(nameof(Label));
        else if (e.PropertyName == PropertyNames2.Parameter.Enabled)
            OnPropertyChanged(nameof(Enabled));
        else if (e.PropertyName == PropertyNames2.Parameter.ValueAsText)
            OnPropertyChanged(string.Empty);
    }

    private void ParameterValidated(IParameter parameter, IMessageLog validationResult)
    {
        SetMessages(nameof(Value), validationResult, true);
    }
    #endregion Private and Internal Methods

    #region Public Properties
    /// <summary>
    /// Gets the label associated with the boolean parameter.
    /// </summary>
    public string Label
    {
        get
        {
            var label = _booleanParameter.Label;
            return string.IsNullOrEmpty(label) ? _booleanParameter.Name : label;
        }
    }

    /// <summary>
    /// Gets or sets the tooltip associated with the boolean parameter.
    /// </summary>
    public string Tooltip
    {
        get => !string.IsNullOrEmpty(_tooltip) ? _tooltip : _booleanParameter.Tooltip;
        set => SetProperty(ref _tooltip, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether the boolean parameter is enabled.
    /// </summary>
    public bool Enabled
    {
        get => _booleanParameter.Enabled;
        set => _booleanParameter.Enabled = value;
    }

    /// <summary>
    /// Gets or sets the value of the boolean parameter.
    /// </summary>
    public bool Value
    {
        get => _booleanParameter.Value;
        set
        {
            if (value == _booleanParameter.Value)
                return;
            OnPropertyChanging(nameof(Value));
            _booleanParameter.Value = value;
            OnPropertyChanged(nameof(Value));
        }
    }
    #endregion Public Properties

    #region Protected Methods
    protected override void Dispose(bool disposing)
    {
        if (!IsDisposed && disposing)
        {
            _booleanParameter.PropertyChanged -= ParameterPropertyChanged;
            ((ToolParameter2)_booleanParameter).Validated -= ParameterValidated;
        }
        base.Dispose(disposing);
    }
    #endregion Protected Methods
}
