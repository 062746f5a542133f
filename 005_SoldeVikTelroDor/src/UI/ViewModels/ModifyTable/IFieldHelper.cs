/*
 * Gives field editors the current view style, a way to refresh available field types, and a
 * try-style lookup of the property types each field type supports.
 */
using System.Collections.Generic;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Tools.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public interface IFieldHelper
    {
        ViewStyle ViewStyle { get; }

        void RefreshAvailableFieldTypes();

        bool GetSupportedFieldPropertyTypes(FieldType fieldType, out IEnumerable<FieldPropertyType> supportedFieldPropertyTypes);
    }
}
