/*
 * Holds one filter rule (a domain property, a comparison operator, a value and an active flag) and
 * tests a DomainViewModel against it. Each setter rejects undefined enum values and ignores
 * unchanged assignments. Otherwise it raises change notifications, revalidates the affected
 * settings into Messages and increments the FilterEditorEdit statistic under the
 * DomainManagerTool's name. TryConvert uses the static PropertyTypeMapping to turn raw input into
 * the type a property expects, and IsValid, Check and the validators all rely on it. Through
 * IEditableObject, BeginEdit snapshots the three settings, CancelEdit puts them back and EndEdit
 * drops the snapshots and revalidates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using ArcGIS.Desktop.Editing;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Utilities;
namespace SoldeVik.TelroDor.UI.ViewModels;

[DebuggerDisplay("Property = {PropertyType}, Operator = {OperatorType}, " +
    "Value = {PropertyValue}")]
public class DomainFilterViewModel : BaseValidationViewModel, ICloneable, IEditableObject
{
    /// <summary>
    /// Gives the CLR type that TryConvert turns a filter value into for each property: object
    /// passes the value through unchanged, string turns it into text, and any value type is parsed
    /// as an enum name.
    /// </summary>
    private static readonly IReadOnlyDictionary<DomainFilterPropertyType, Type>
        PropertyTypeMapping;
    /// <summary>
    /// Sets of properties whose values can be carried over to one another; changing PropertyType
    /// within one set keeps the current value, and changing it across sets clears the value.
    /// </summary>
    private static readonly DomainFilterPropertyType[][] PropertyTypesGroups;

    private DomainFilterPropertyType _propertyType;
    private DomainFilterOperatorType _operatorType = DomainFilterOperatorType.Contains;
    private object _value;
    private bool _isActive = true;

#pragma warning disable CS8632 // The annotation for nullable reference types should only be used in code within a '#nullable' annotations context.
    /// <summary>
    /// Snapshots taken by BeginEdit and consumed by CancelEdit; null means no snapshot is pending
    /// for that setting.
    /// </summary>
    private DomainFilterPropertyType? _propertyTypeCached;
#pragma warning restore CS8632 // The annotation for nullable reference types should only be used in code within a '#nullable' annotations context.
    private DomainFilterOperatorType? _operatorTypeCached;
    private object? _valueCached;

    /// <summary>
    /// Used only as the key under which edits are counted in StatisticsManager.
    /// </summary>
    private string ToolName => XtSingleton<DomainManagerTool>.Instance.Name;

    public DomainFilterPropertyType PropertyType
    {
        get => _propertyType;
        set
        {
            // Enum values are plain integers, so a cast such as (DomainFilterPropertyType)99 would
            // otherwise be stored.
            if (!Enum.IsDefined(value))
            {
                throw new InvalidEnumArgumentException(nameof(value),
                    (int)value, typeof(DomainFilterPropertyType));
            }

            if (_propertyType == value)
                return;

            // The value is cleared through PropertyValue while _propertyType still holds the old
            // property, so TryConvert runs against the old mapping. If that mapping is string,
            // null becomes an empty string, because Convert.ToString returns string.Empty for
            // null.
            if (!PropertyTypesGroups.Any(g => g.Contains(_propertyType) &&
                                              g.Contains(value)))
            {
                PropertyValue = null;
            }

            OnPropertyChanging();
            _propertyType = value;
            OnPropertyChanged();
            // All three validators rerun because the allowed operators and the value conversion
            // both depend on the property.
            ValidatePropertyType();
            ValidateOperatorType();
            ValidatePropertyValue();
            StatisticsManager.IncreaseValue(ToolName,
                StatisticsPropertyType.FilterEditorEdit);
        }
    }

    public DomainFilterOperatorType OperatorType
    {
        get => _operatorType;
        set
        {
            if (!Enum.IsDefined(value))
            {
                throw new InvalidEnumArgumentException(nameof(value),
                    (int)value, typeof(DomainFilterOperatorType));
            }

            if (_operatorType == value)
                return;

            OnPropertyChanging();
            _operatorType = value;
            OnPropertyChanged();
            // The property type does not depend on the operator, so only the operator and value
            // checks rerun.
            ValidateOperatorType();
            ValidatePropertyValue();
            StatisticsManager.IncreaseValue(ToolName,
                StatisticsPropertyType.FilterEditorEdit);
        }
    }

    public object? PropertyValue
    {
        get => _value;
        set
        {
            object? convertedValue;
            // Input is normalised to the current property's type when possible. For a
            // string-mapped property the number 5 is stored as "5", formatted in the current
            // culture. If conversion fails, the raw input is kept so that ValidatePropertyValue
            // can flag it.
            if (TryConvert(_propertyType, value, out convertedValue))
            {
                value = convertedValue;
            }

            // Comparing after conversion means entering text that converts to the stored value
            // raises no notification and records no statistic.
            if (Equals(_value, value))
                return;

            OnPropertyChanging();
            _value = value;
            OnPropertyChanged();
            ValidatePropertyValue();
            StatisticsManager.IncreaseValue(ToolName,
                StatisticsPropertyType.FilterEditorEdit);
        }
    }

    public bool IsActive
    {
        get => _isActive;
        set
        {
            if (Equals(_isActive, value))
                return;

            OnPropertyChanging();
            _isActive = value;
            OnPropertyChanged();
            ValidatePropertyValue();
            StatisticsManager.IncreaseValue(ToolName,
                StatisticsPropertyType.FilterEditorEdit);
        }
    }

    public bool IsValid
    {
        get
        {
            // A filter is usable only when its value is non-blank and converts to the property's
            // type. Check throws unless this holds.
            if (PropertyValue == null ||
                string.IsNullOrWhiteSpace(PropertyValue.ToString()) ||
                !TryConvert(PropertyType, PropertyValue, out var value))
                return false;

            var valueType = value!.GetType();
            // Text and pass-through values allow any operator whose enum value lies between Equal
            // and DoesNotContain inclusive.
            if (typeof(string).Equals(valueType) || typeof(object).Equals(valueType))
            {
                return OperatorType is >= DomainFilterOperatorType.Equal
                    and <= DomainFilterOperatorType.DoesNotContain;
            }

            // Any other converted type, such as a parsed enum, supports only equality tests.
            return valueType.IsValueType &&
                   OperatorType is DomainFilterOperatorType.Equal
                       or DomainFilterOperatorType.NotEqual;
        }
    }

    public bool Check(DomainViewModel domain)
    {
        // Check throws rather than returns false, so callers test IsValid first. This test runs
        // before the null check, so a null domain on an invalid filter raises this exception
        // rather than ArgumentNullException.
        if (!IsValid)
            throw new Exception("Filter does not have valid settings.");

        var domainModel = domain ??
                          throw new ArgumentNullException(nameof(domain));

        object? domainValue = null;
        // Name, Description, Type and FieldType are read straight from the domain. Value and
        // ValueDescription leave domainValue null and are matched against the range bounds or the
        // coded entries below.
        switch (PropertyType)
        {
            case DomainFilterPropertyType.Name:
                domainValue = domain.Name;
                break;
            case DomainFilterPropertyType.Description:
                domainValue = domain.Description;
                break;
            case DomainFilterPropertyType.Type:
                domainValue = domain.Type;
                break;
            case DomainFilterPropertyType.FieldType:
                domainValue = domain.FieldType;
                break;
            case DomainFilterPropertyType.Value:
            case DomainFilterPropertyType.ValueDescription:
                break;
        }

        var filterOperator = OperatorType;
        if (domainValue == null)
        {
            if (PropertyValue != null)
            {
                // Value compares against range bounds or codes through CheckValues.
                // ValueDescription matches only coded-value domains, testing every entry
                // description as text. For any other property, a null domain value gives false
                // here.
                return
                    PropertyType == DomainFilterPropertyType.Value &&
                    CheckValues(domain, filterOperator, PropertyValue) ||
                    PropertyType == DomainFilterPropertyType.ValueDescription &&
                    domain.Type == DomainType.CodedValue &&
                    CheckStringValues(filterOperator,
                        domain.Entries.Select(e => e.Description),
                        Convert.ToString(PropertyValue,
                            CultureInfo.CurrentCulture));
            }
            //handle case when no value is selected
            else return true;
            
        }

        if (domainValue == null ||
            PropertyValue == null)
            return false;

        var domainValueType = domainValue.GetType();
        if (typeof(string).Equals(domainValueType))
        {
            // The cast relies on the PropertyValue setter having already converted the value to a
            // string for this property.
            return CheckStringValues(filterOperator,
                (string)domainValue, (string)PropertyValue);
        }

        // For value-typed domain properties, Equals requires the boxed types to match exactly;
        // operators other than Equal and NotEqual fall through to false.
        if (domainValueType.IsValueType)
        {
            //value type operators
            if (filterOperator == DomainFilterOperatorType.Equal)
            {
                return domainValue.Equals(PropertyValue);
            }
            if (filterOperator == DomainFilterOperatorType.NotEqual)
            {
                return !domainValue.Equals(PropertyValue);
            }
        }
        return false;
    }

    /// <summary>
    /// Returns false for an undefined property type or an input it cannot convert. For an enum
    /// mapping, a name spelled exactly as declared converts. The same name in other casing, or its
    /// numeric text, is rejected by Enum.IsDefined even though Enum.Parse would ignore case. An
    /// enum value passed in round-trips through its name.
    /// </summary>
    public static bool TryConvert(DomainFilterPropertyType propertyType,
        object? value, out object? convertedValue)
    {
        convertedValue = default;

        if (!Enum.IsDefined(propertyType))
            return false;

        // A defined property type that has no entry here makes the indexer throw
        // KeyNotFoundException.
        Type valueType = PropertyTypeMapping[propertyType];
        if (typeof(object).Equals(valueType))
        {
            convertedValue = value;
            return true;
        }

        var str = Convert.ToString(value,
            CultureInfo.CurrentCulture);
        if (typeof(string).Equals(valueType))
        {
            convertedValue = str;
            return true;
        }

        // Enum.IsDefined throws ArgumentException when the type is not an enum, so any value type
        // in the mapping must be an enum.
        if (valueType.IsValueType &&
            str != null && Enum.IsDefined(valueType, str))
        {
            convertedValue = Enum.Parse(valueType, str, true);
            return true;
        }

        return false;
    }

    /// <summary>
    /// MemberwiseClone is shallow: the copy shares the same value object and also copies any
    /// pending edit snapshots.
    /// </summary>
    public virtual DomainFilterViewModel Clone() =>
        (DomainFilterViewModel)MemberwiseClone();

    /// <summary>
    /// The filter value is converted with the domain model's own converter, so an input the model
    /// rejects never matches. It is then tested against the two bounds of a range domain or every
    /// code of a coded-value domain. Any other domain type throws before any comparison runs.
    /// </summary>
    protected static bool CheckValues(DomainViewModel domain,
        DomainFilterOperatorType operatorType, object? filterValue)
    {
        if (!domain.Model.TryConvertValue(filterValue, out var convertedValue))
            return false;

        IEnumerable<object?> domainValues =
            domain.Type == DomainType.Range
                ? [domain.MinValue, domain.MaxValue]
                : domain.Type == DomainType.CodedValue
                    ? domain.Entries.Select(e => e.Code)
                    : throw new IndexOutOfRangeException("Unexpected domain type.");

        // Text-valued domains use string matching on the unconverted filter value and each code
        // formatted as a string. Contains therefore means a substring match here, while in the
        // comparer branch below it means equality.
        if (domain.ValueType == DomainValueType.Text)
        {
            return CheckStringValues(operatorType,
                domainValues.Select(Convert.ToString),
                (string)filterValue!);
        }

        var domainValueComparer =
            domain.Model.Comparer;
        switch (operatorType)
        {
            // Equal and Contains need any element to compare as equal, while NotEqual and
            // DoesNotContain need none to. For range 0..100 with filter 50, Equal is false because
            // 50 is neither bound.
            case DomainFilterOperatorType.Equal:
            case DomainFilterOperatorType.Contains:
                return domainValues.Any(value =>
                    domainValueComparer.Compare(convertedValue, value) == 0);

            case DomainFilterOperatorType.NotEqual:
            case DomainFilterOperatorType.DoesNotContain:
                return domainValues.All(value =>
                    domainValueComparer.Compare(convertedValue, value) != 0);

            // StartsWith and EndsWith compare with the first or last element, which is the minimum
            // or maximum for a range. For range 0..100 with filter 100, StartsWith is false and
            // EndsWith is true.
            case DomainFilterOperatorType.StartsWith:
            {
                var value = domainValues.FirstOrDefault();
                return domainValueComparer.Compare(value, convertedValue) == 0;
            }

            case DomainFilterOperatorType.DoesNotStartWith:
            {
                var value = domainValues.FirstOrDefault();
                return domainValueComparer.Compare(value, convertedValue) != 0;
            }

            case DomainFilterOperatorType.EndsWith:
            {
                var value = domainValues.LastOrDefault();
                return domainValueComparer.Compare(value, convertedValue) == 0;
            }

            case DomainFilterOperatorType.DoesNotEndWith:
            {
                var value = domainValues.LastOrDefault();
                return domainValueComparer.Compare(value, convertedValue) != 0;
            }
        }

        return false;
    }

    /// <summary>
    /// Positive operators succeed when any domain value matches; negated operators need every value
    /// to pass, meaning none matches. For an empty sequence, Any gives false and All gives true, so
    /// positive operators fail and negated ones succeed.
    /// </summary>
    protected static bool CheckStringValues(DomainFilterOperatorType operatorType,
        IEnumerable<string?> domainValues, string filterValue)
    {
        return operatorType switch
        {
            DomainFilterOperatorType.Equal or DomainFilterOperatorType.StartsWith
                or DomainFilterOperatorType.EndsWith
                or DomainFilterOperatorType.Contains =>
                domainValues.Any(value =>
                    CheckStringValues(operatorType, value, filterValue)),
            DomainFilterOperatorType.NotEqual or DomainFilterOperatorType.DoesNotStartWith
                or DomainFilterOperatorType.DoesNotEndWith
                or DomainFilterOperatorType.DoesNotContain =>
                domainValues.All(value =>
                    CheckStringValues(operatorType, value, filterValue)),
            _ => false
        };
    }

    /// <summary>
    /// Every comparison ignores case under the current culture. For example, "Main" with Contains
    /// "AI" is true. An empty filter makes StartsWith, EndsWith and Contains true, since every
    /// string starts with, ends with and contains the empty string.
    /// </summary>
    protected static bool CheckStringValues(DomainFilterOperatorType operatorType,
        string domainValue, string filterValue)
    {
        return operatorType switch
        {
            DomainFilterOperatorType.Equal =>
                string.Equals(domainValue, filterValue, StringComparison.CurrentCultureIgnoreCase),
            DomainFilterOperatorType.NotEqual =>
                !string.Equals(domainValue, filterValue, StringComparison.CurrentCultureIgnoreCase),
            DomainFilterOperatorType.StartsWith =>
                domainValue.StartsWith(filterValue, StringComparison.CurrentCultureIgnoreCase),
            DomainFilterOperatorType.DoesNotStartWith =>
                !domainValue.StartsWith(filterValue, StringComparison.CurrentCultureIgnoreCase),
            DomainFilterOperatorType.EndsWith =>
                domainValue.EndsWith(filterValue, StringComparison.CurrentCultureIgnoreCase),
            DomainFilterOperatorType.DoesNotEndWith =>
                !domainValue.EndsWith(filterValue, StringComparison.CurrentCultureIgnoreCase),
            DomainFilterOperatorType.Contains =>
                domainValue.IndexOf(filterValue,
                    StringComparison.CurrentCultureIgnoreCase) >= 0,
            DomainFilterOperatorType.DoesNotContain =>
                domainValue.IndexOf(filterValue,
                    StringComparison.CurrentCultureIgnoreCase) < 0,
            _ => false
        };
    }

    /// <summary>
    /// The property type has no rule of its own beyond being defined, so any earlier error for it
    /// is just cleared.
    /// </summary>
    protected virtual void ValidatePropertyType() =>
        Messages.ClearErrors(nameof(PropertyType));

    /// <summary>
    /// Only Type and FieldType restrict operators, to Equal or NotEqual. Passing null to SetErrors
    /// clears any earlier operator error.
    /// </summary>
    protected virtual void ValidateOperatorType()
    {
        string? results = null;

        switch (PropertyType)
        {
            case DomainFilterPropertyType.Type:
            case DomainFilterPropertyType.FieldType:

                if (OperatorType != DomainFilterOperatorType.Equal &&
                    OperatorType != DomainFilterOperatorType.NotEqual)
                {
                    results = SoldeVik.TelroDor.Properties.Resources.ValidationFilterOperatorType;
                }
                break;
        }

        Messages.SetErrors(nameof(OperatorType), results);
    }

    /// <summary>
    /// Each property has its own message for a value that fails conversion, and another for one
    /// that converts to empty. For Value, a whitespace-only result also counts as empty. The
    /// message is stored under PropertyValue so bindings show it on the value input.
    /// </summary>
    protected virtual void ValidatePropertyValue()
    {
        string? results = null;
        bool canConvert = TryConvert(PropertyType, PropertyValue, out var propertyValue);

        switch (PropertyType)
        {
            case DomainFilterPropertyType.Name:

                if (!canConvert)
                {
                    results = SoldeVik.TelroDor.Properties.Resources.ValidationFilterPropertyValue;
                }
                else if (string.IsNullOrEmpty((string?)propertyValue))
                {
                    results = SoldeVik.TelroDor.Properties.Resources.ValidationNameFilterPropertyValue;
                }
                break;

            case DomainFilterPropertyType.Description:

                if (!canConvert)
                {
                    results = SoldeVik.TelroDor.Properties.Resources.ValidationFilterPropertyValue_DescChecked;
                }
                else if (string.IsNullOrEmpty((string?) propertyValue))
                {
                    results = SoldeVik.TelroDor.Properties.Resources.ValidationDescFilterPropertyValue_Domain;
                }
                break;

            case DomainFilterPropertyType.Type:

                if (!canConvert)
                {
                    results = SoldeVik.TelroDor.Properties.Resources.ValidationTypeFilterPropertyValue;
                }
                break;

            case DomainFilterPropertyType.FieldType:

                if (!canConvert)
                {
                    results = SoldeVik.TelroDor.Properties.Resources.ValidationFieldTypeFilterPropertyValue;
                }
                break;

            case DomainFilterPropertyType.Value:

                if (!canConvert)
                {
                    results = SoldeVik.TelroDor.Properties.Resources.ValidationValueFilterPropertyValue;
                }
                else if (propertyValue == null ||
                         string.IsNullOrWhiteSpace(propertyValue.ToString()))
                {
                    results = SoldeVik.TelroDor.Properties.Resources.ValidationFilterPropertyValue_TypeChecked;
                }
                break;

            case DomainFilterPropertyType.ValueDescription:
                if (!canConvert)
                {
                    results = SoldeVik.TelroDor.Properties.Resources.ValidationValueDescFilterPropertyValue;
                }
                else if (string.IsNullOrEmpty((string?)propertyValue))
                {
                    results = SoldeVik.TelroDor.Properties.Resources.ValidationValueDescFilterPropertyValue_TypeChecked;
                }
                break;
        }

        Messages.SetErrors(nameof(PropertyValue), results);
    }

    object ICloneable.Clone() => Clone();

    /// <summary>
    /// The value is stored converted to the current property's type, or as null when it cannot be
    /// converted, so CancelEdit restores the normalised form.
    /// </summary>
    void IEditableObject.BeginEdit()
    {
        _propertyTypeCached = _propertyType;
        _operatorTypeCached = _operatorType;
        _valueCached = TryConvert(_propertyType, _value, out var convertedValue)
            ? convertedValue
            : null;
    }

    /// <summary>
    /// The fields are restored directly, so no change notification, validation or statistic is
    /// raised. The value is always overwritten: a cancel with no prior BeginEdit leaves it null.
    /// </summary>
    void IEditableObject.CancelEdit()
    {
        if (_propertyTypeCached != null)
        {
            _propertyType = _propertyTypeCached.Value;
            _propertyTypeCached = null;
        }

        if (_operatorTypeCached != null)
        {
            _operatorType = _operatorTypeCached.Value;
            _operatorTypeCached = null;
        }

        _value = _valueCached;
        _valueCached = null;
    }

    /// <summary>
    /// The snapshots are dropped and every validator reruns, so Messages matches the committed
    /// settings.
    /// </summary>
    void IEditableObject.EndEdit()
    {
        _propertyTypeCached = null;
        _operatorTypeCached = null;
        _valueCached = null;
        ValidatePropertyType();
        ValidateOperatorType();
        ValidatePropertyValue();
    }
}
