using System;
using System.Threading.Tasks;

using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Tools.Parameters;

/// <summary>
/// Value object for geoprocessing tool parameters that represent floating-point number values.
/// </summary>
public sealed class DoubleValueParameter : ToolParameter2, IRangeParameter, IParameter, IParameterEvents
{
    private double _minimum;

    private double _maximum = double.MaxValue;

    private double _interval = 1;

    private string _format;

    private double? _value;

    /// <summary>
    /// Initializes a new DoubleValueParameter instance.
    /// </summary>
    /// <param name="toolName">
    /// The name of the geoprocessing tool the parameter is bound to.
    /// </param>
    /// <param name="paramName">
    /// The exact name of the parameter as it is defined in the API.
    /// </param>
    /// <param name="paramType">
    /// A constant value that represents how values are retrieved.
    /// </param>
    /// <param name="paramDirection">
    /// A constant value that indicates the direction of the parameter (input or output).
    /// </param>
    public DoubleValueParameter(string toolName, string paramName,
                                ParameterType paramType = ParameterType.Required,
                                ParameterDirection paramDirection = ParameterDirection.Input)
        : base(toolName, paramName, paramType, paramDirection) { }

    /// <summary>
    /// Gets or sets the minimum value sent to the geoprocessing tool parameter.
    /// </summary>
    /// <value>
    /// The geoprocessing tool parameter's default and minimum value. The default is 0.
    /// </value>
    public double Minimum
    {
        get => _minimum;

        set
        {
            if (_minimum.Equals(value))
            {
                return;
            }

            _minimum = value;

            ChangeNotifier2.evbz(this, PropertyNames2.NumericProperties.Minimum);
        }
    }

    /// <summary>
    /// Gets or sets the maximum value sent to the geoprocessing tool parameter.
    /// </summary>
    /// <value>
    /// The geoprocessing tool parameter's maximum value. The default is <see cref="double.MaxValue"/>.
    /// </value>
    public double Maximum
    {
        get => _maximum;

        set
        {
            if (_maximum.Equals(value))
            {
                return;
            }

            _maximum = value;

            ChangeNotifier2.evbz(this, PropertyNames2.NumericProperties.Maximum);
        }
    }

    /// <summary>
    /// Gets or sets the increment or step between values.
    /// </summary>
    /// <value>
    /// The increment between values of the geoprocessing tool parameter. The default is 1.
    /// </value>
    public double Interval
    {
        get => _interval;

        set
        {
            if (_interval.Equals(value))
            {
                return;
            }

            _interval = value;

            ChangeNotifier2.evbz(this, PropertyNames2.NumericProperties.Interval);
        }
    }

    /// <summary>
    /// Gets or sets the format as specified by the
    /// <see href="https://learn.microsoft.com/dotnet/standard/base-types/custom-numeric-format-strings">
    /// Microsoft Custom numeric format strings
    /// </see>.
    /// </summary>
    /// <value>
    /// The numeric format for the value of the geoprocessing tool parameter.
    /// </value>
    public string NumericFormat
    {
        get => _format;

        set
        {
            if (string.Equals(_format, value))
            {
                return;
            }

            _format = value;

            ChangeNotifier2.evbz(this, PropertyNames2.NumericProperties.NumericFormat);
            ChangeNotifier2.evbz(this, PropertyNames2.Parameter.ValueAsText);
            ChangeNotifier2.evbz(this, PropertyNames2.Parameter.DisplayValue);
        }
    }

    /// <summary>
    /// Gets or sets the value of the geoprocessing tool parameter.
    /// </summary>
    /// <value>
    /// The value of the geoprocessing tool parameter.
    /// </value>
    public double? Value
    {
        get => _value;

        set
        {
            if (Nullable.Equals(_value, value))
            {
                return;
            }

            if (value.HasValue)
            {
                _value = value.Value;
                DatasetWriter.evbx(this, value.ToString());
            }
            else
            {
                _value = null;
                DatasetWriter.evbx(this, null);
            }

            ChangeNotifier2.evbz(this, PropertyNames2.NumericProperties.Value);
            ChangeNotifier2.evbz(this, PropertyNames2.Parameter.ValueAsText);
            ChangeNotifier2.evbz(this, PropertyNames2.Parameter.DisplayValue);
        }
    }

    /// <summary>
    /// Parses a string and initializes the <see cref="DoubleValueParameter"/> from the string value.
    /// </summary>
    /// <param name="text">The text to parse.</param>
    public override Task SetAsText(string text)
    {
        double actual;

        if (double.TryParse(text, out actual))
        {
            Value = actual;
        }

        return base.SetAsText(text);
    }
}
