/*
 * Edits a field's default value as an object. GUID defaults are returned as strings, and incoming
 * values are converted to the CLR type that the field's FieldType calls for before they are stored
 * in _field.DefaultValue.
 */
using System;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Tools.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldDefaultValueViewModel : FieldPropertyViewModel<object>
    {
        public FieldDefaultValueViewModel(FieldDescriptorEx field)
            : base(field, FieldPropertyType.DefaultValue)
        {
            getValue = () =>
            {
                var value = _field.DefaultValue;
                if (value == null) return default;
                // GUID defaults are returned as their ToString form rather than as the stored
                // object.
                if (FieldType.GUID == _field.Type)
                {
                    return value.ToString();
                }
                return value;
            };

            setValue = (value) =>
            {
                // Convert turns a boxed value such as the double 42.0 into the exact CLR type,
                // e.g. Int32 42 for Integer. Text that is not a number throws FormatException, and
                // out-of-range input such as 40000 for SmallInteger throws OverflowException.
                switch (_field.Type)
                {
                    case FieldType.SmallInteger:
                        value = value is not null ? Convert.ToInt16(value) : null;
                        break;
                    case FieldType.Integer:
                        value = value is not null ? Convert.ToInt32(value) : null;
                        break;
                    case FieldType.Single:
                        value = value is not null ? Convert.ToSingle(value) : null;
                        break;
                    case FieldType.BigInteger:
                        value = value is not null ? Convert.ToInt64(value) : null;
                        break;
                    // Other field types, GUID included, are stored as given.
                    default:
                        break;
                }
                _field.DefaultValue = value;
            };

        }
    }
}
