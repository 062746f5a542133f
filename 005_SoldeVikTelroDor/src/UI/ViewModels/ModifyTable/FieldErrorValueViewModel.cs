/*
 * Edits a field's error value as an object, in the same way as the default-value view model. GUID
 * values come back as strings, and numeric input is converted to the field's CLR type before it
 * reaches _field.ErrorValue.
 */
using System;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Tools.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public sealed class FieldErrorValueViewModel : FieldPropertyViewModel<object>
    {
        public FieldErrorValueViewModel(FieldDescriptorEx field)
            : base(field, FieldPropertyType.ErrorValue)
        {
            getValue = () =>
            {
                var value = _field.ErrorValue;
                if (value == null) return default;
                // The GUID check runs only on non-null values; null is returned as is.
                if (_field.Type == FieldType.GUID)
                {
                    return value.ToString();
                }
                return value;
            };

            setValue = (value) =>
            {
                // Null stays null in every case; otherwise, e.g., a Single field turns the double
                // 1.5 into the float 1.5, and a BigInteger field turns the Int32 7 into the Int64
                // 7.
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
                    default:
                        break;
                }
                _field.ErrorValue = value;
            };
        }
    }
}
