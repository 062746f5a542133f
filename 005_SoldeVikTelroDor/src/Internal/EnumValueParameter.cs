using System;
using System.Linq;

using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Value object for geoprocessing tool parameters that represent values derived from an
/// <see langword="enum"/> type.
/// </summary>
/// <typeparam name="T">The type of the value derived from an <see langword="enum"/> type.</typeparam>
public sealed class EnumValueParameter<T> : ToolParameter2, IFieldSelectionParameter where T : struct, Enum
{
    /// <summary>
    /// Provides the property names that the parameter raises when its values change.
    /// </summary>
    public static class ExpressionPropertyNames
    {
        /// <summary>
        /// The name of the <see cref="EnumValueParameter{T}.Value"/> property.
        /// </summary>
        public static readonly string Value =
            ReflectionNameHelper.GetMemberNameWithArg<EnumValueParameter<T>, T>(parameter => parameter.Value);

        /// <summary>
        /// The name of the <see cref="EnumValueParameter{T}.Values"/> property.
        /// </summary>
        public static readonly string Values =
            ReflectionNameHelper.GetMemberNameWithArg<EnumValueParameter<T>, T[]>(parameter => parameter.Values);
    }

    private T[] _values;

    /// <summary>
    /// Initializes a new EnumParameter instance.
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
    /// <param name="filter">
    /// The filter criteria to apply to the collection of values.
    /// </param>
    public EnumValueParameter(
        string toolName, string paramName, ParameterType paramType = ParameterType.Required,
        ParameterDirection paramDirection = ParameterDirection.Input, Predicate<T> filter = null)
        : base(toolName, paramName, paramType, paramDirection) => ApplyFilter(filter);

    /// <param name="filter">
    /// The filter criteria to apply to the collection of values.
    /// </param>
    /// <param name="defaultValue"> The default value of the collection. </param>
    public void ApplyFilter(Predicate<T> filter = null, T defaultValue = default)
    {
        if (filter is null)
        {
            SetValues(EnumHelper.GetValues<T>().ToArray(), defaultValue);

            return;
        }

        SetValues(EnumHelper.GetValues<T>().Where(v => filter(v)).ToArray(), defaultValue);
    }

    /// <param name="valid"> The valid values of the collection. </param>
    /// <param name="defaultValue"> The default value of the collection. </param>
    public void SetValues(T[] valid, T defaultValue = default)
    {
        if (_values == valid ||
            _values is not null && valid is not null && valid.SequenceEqual(_values))
        {
            return;
        }

        _values = valid;
        ChangeNotifier2.evbz(this, ExpressionPropertyNames.Values);

        if (_values is not null)
        {
            Value = _values.Any(v => Equals(v, defaultValue)) ? defaultValue
                  : _values.FirstOrDefault();
        }
    }

    /// <summary>
    /// Gets or sets the value of the geoprocessing tool parameter.
    /// </summary>
    /// <value>
    /// The value of the geoprocessing tool parameter.
    /// </value>
    public T Value
    {
        get
        {
            Enum.TryParse(DescriptionProvider.evcv(this), true, out T value);

            return value;
        }

        set
        {
            if (!_values.Contains(value))
            {
                return;
            }

            var text = Enum.GetName(typeof(T), value);

            if (DescriptionProvider.evcv(this) != text)
            {
                DatasetWriter.evbx(this, text);
                ChangeNotifier2.evbz(this, ExpressionPropertyNames.Value);
            }
        }
    }

    /// <summary>
    /// Gets the collection of valid values for the enum-based geoprocessing tool parameter.
    /// </summary>
    /// <value> The collection of valid values as implicitly allowed by the enum type. </value>
    public T[] Values => _values;

    /// <summary>
    /// Returns an array of strings, where the strings are the available values for a parameter.
    /// </summary>
    string[] IFieldSelectionParameter.FieldNames => ValueTexts;

    public string[] ValueTexts
    {
        get
        {
            var values = _values;

            return values.Select(e => Enum.GetName(typeof(T), e)).ToArray();
        }
    }

    /// <summary>
    /// Returns the display value of the current <see cref="Value"/>.
    /// </summary>
    /// <value>
    /// <para>
    /// The display value of the geoprocessing tool parameter.
    /// </para>
    /// </value>
    public override string DisplayValue
    {
        get => SingletonHolder3635.GetString(ResourceManagerProvider2.GetManager(),
                                             SingletonHolder1305.Join2(SingletonHolder2975.cocr(typeof(T)), " (",
                                                                       Enum.GetName(typeof(T), Value)),
                                             InstanceHolder4277.csqg());
    }
}
